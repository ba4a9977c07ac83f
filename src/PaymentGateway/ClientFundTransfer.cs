using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace FT.PaymentGateway
{
    /// <summary>
    /// The client fund transfer service that ServiceCommon runs: Hashtable in, Hashtable out.
    /// </summary>
    public class ClientFundTransfer
    {
        /// <summary>The client's products, of every AMC when AMCCode is "0", else of that AMC.</summary>
        public Hashtable GetClientsProduct(Hashtable htIn)
        {
            Database db = new SqlDatabase(htIn["ConnectionString"].ToString());
            DbCommand cmd = Command(db, "SELECT cp.sProductCode AS ClientsWiseProduct, p.sSchemeName AS sAMCScheme"
                + " FROM ClientProduct cp INNER JOIN AMCProduct p ON p.sProductCode = cp.sProductCode"
                + " WHERE cp.sClientId = @ClientId AND (@AMCCode = '0' OR p.sAmcCode = @AMCCode) ORDER BY cp.sProductCode",
                "@ClientId", htIn["ClientID"], "@AMCCode", htIn["AMCCode"]);
            Hashtable htOut = new Hashtable();
            htOut.Add("client", db.ExecuteDataSet(cmd).Tables[0]);
            return htOut;
        }

        /// <summary>The client's balance in ProductCode, 0 when he holds none.</summary>
        public Hashtable GetClientAmcProdBalance(Hashtable htIn)
        {
            Hashtable htOut = new Hashtable();
            htOut.Add("nBalance", GetBalance(new SqlDatabase(htIn["ConnectionString"].ToString()), htIn["ClientID"], htIn["ProductCode"]));
            return htOut;
        }

        private static decimal GetBalance(Database db, object oClientId, object oProductCode)
        {
            object oBalance = db.ExecuteScalar(Command(db, "SELECT nBalance FROM ClientProduct WHERE sClientId = @ClientId AND sProductCode = @ProductCode",
                "@ClientId", oClientId, "@ProductCode", oProductCode));
            return oBalance == null ? 0 : Convert.ToDecimal(oBalance);
        }

        /// <summary>A parameterised command; the parameters come as name, value pairs.</summary>
        private static DbCommand Command(Database db, string sQuery, params object[] arrParameters)
        {
            DbCommand cmd = db.GetSqlStringCommand(sQuery);
            for (int i = 0; i < arrParameters.Length; i += 2)
            {
                object oValue = arrParameters[i + 1];
                db.AddInParameter(cmd, (string)arrParameters[i], oValue is decimal ? DbType.Decimal : oValue is DateTime ? DbType.DateTime : DbType.String, oValue);
            }
            return cmd;
        }
    }
}
