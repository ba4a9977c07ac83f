using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace FT.PaymentGateway
{
    public class PG_FundsViewBL
    {
        /// <summary>
        /// The client's withdrawal requests for a product in the current computation period, from the wallet.
        /// </summary>
        public decimal GetLiquidWithdrawalbalance(string sProductCode, string sClientId, string sPeriodicity, string sWalletConnectionString)
        {
            Database db = new SqlDatabase(sWalletConnectionString);
            DbCommand cmd = db.GetSqlStringCommand("SELECT SUM(nAmount) FROM LiquidWithdrawal WHERE sClientId = @ClientId AND sProductCode = @ProductCode AND dtRequest >= @PeriodStart");
            db.AddInParameter(cmd, "@ClientId", DbType.String, sClientId);
            db.AddInParameter(cmd, "@ProductCode", DbType.String, sProductCode);
            db.AddInParameter(cmd, "@PeriodStart", DbType.DateTime, GetPeriodStart(sPeriodicity));
            object oSum = db.ExecuteScalar(cmd);
            return oSum == null || oSum == DBNull.Value ? 0 : Convert.ToDecimal(oSum);
        }

        /// <summary>
        /// Start of the current computation period: d today, m this month, q this quarter.
        /// </summary>
        public static DateTime GetPeriodStart(string sPeriodicity)
        {
            DateTime dtToday = DateTime.Today;
            switch (sPeriodicity.ToLower())
            {
                case "d":
                    return dtToday;
                case "m":
                    return new DateTime(dtToday.Year, dtToday.Month, 1);
                default:
                    return new DateTime(dtToday.Year, (dtToday.Month - 1) / 3 * 3 + 1, 1);
            }
        }
    }
}
