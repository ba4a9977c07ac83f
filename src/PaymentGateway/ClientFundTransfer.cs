using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using CommonModule.GenericBL;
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

        /// <summary>
        /// The products that ProductCode may move funds to, after a first row "Select"; each text names the product's minimum.
        /// </summary>
        public Hashtable GetMovetoProducts(Hashtable htIn)
        {
            Database db = new SqlDatabase(htIn["ConnectionString"].ToString());
            DbCommand cmd = Command(db, "SELECT p.sProductCode, p.sSchemeName, p.nMinAmount"
                + " FROM ProductTransferConfig c INNER JOIN AMCProduct p ON p.sProductCode = c.sToProduct"
                + " WHERE c.sFromProduct = @ProductCode ORDER BY p.sProductCode",
                "@ProductCode", htIn["ProductCode"]);
            DataTable dtDestProduct = new DataTable();
            dtDestProduct.Columns.Add("AmcProductCode");
            dtDestProduct.Columns.Add("sAMCScheme");
            dtDestProduct.Rows.Add("0", "Select");
            foreach (DataRow dr in db.ExecuteDataSet(cmd).Tables[0].Rows)
            {
                dtDestProduct.Rows.Add(dr["sProductCode"], dr["sSchemeName"] + " MinAmount:" + Convert.ToDecimal(dr["nMinAmount"]).ToString("0.00"));
            }
            Hashtable htOut = new Hashtable();
            htOut.Add("table", dtDestProduct);
            return htOut;
        }

        /// <summary>
        /// strData: the client's product names, balances, commissions and withdrawal requests of the current period,
        /// each list ending with '|', joined by '~'; the products in the order GetClientsProduct gives them.
        /// </summary>
        public Hashtable GetClientProductBalanceandCommission(Hashtable htIn)
        {
            Database db = new SqlDatabase(htIn["ConnectionString"].ToString());
            DbCommand cmd = Command(db, "SELECT cp.sProductCode, p.sSchemeName, cp.nBalance, p.nCommission"
                + " FROM ClientProduct cp INNER JOIN AMCProduct p ON p.sProductCode = cp.sProductCode"
                + " WHERE cp.sClientId = @ClientId ORDER BY cp.sProductCode",
                "@ClientId", htIn["ClientId"]);
            PG_FundsViewBL Logic = new PG_FundsViewBL();
            StringBuilder[] arrLists = { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
            foreach (DataRow dr in db.ExecuteDataSet(cmd).Tables[0].Rows)
            {
                arrLists[0].Append(dr["sSchemeName"]).Append('|');
                arrLists[1].Append(Convert.ToDecimal(dr["nBalance"]).ToString("N2")).Append('|');
                arrLists[2].Append(Convert.ToDecimal(dr["nCommission"]).ToString("0.00")).Append('|');
                arrLists[3].Append(Logic.GetLiquidWithdrawalbalance(dr["sProductCode"].ToString(), htIn["ClientId"].ToString(), htIn["Periodicity"].ToString(),
                    ConnectionStatic.WalletConnectionString).ToString("0.00")).Append('|');
            }
            Hashtable htOut = new Hashtable();
            htOut.Add("strData", string.Join("~", (object[])arrLists));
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
