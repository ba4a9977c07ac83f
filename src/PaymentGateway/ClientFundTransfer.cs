/*
 * Serves the funds page from two databases: products, balances and transfers from the client
 * database named by each input's ConnectionString, and withdrawal requests from the wallet
 * database named in configuration. Each public method takes a Hashtable of inputs and returns a
 * Hashtable of named results, and the transfer and withdrawal methods return iRetStatus 1 on
 * success or a negative reason. A product's eligible balance is its ClientProduct balance less the
 * client's LiquidWithdrawal requests since the current period's start, which PG_FundsViewBL works
 * out; TransferFunds and RequestWithdrawal both refuse amounts above it. Every query written in
 * this class is built by Command with bound parameters.
 */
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
            // With @AMCCode '0' the OR makes the AMC test true for every row, so all the client's
            // products are listed; rows come ordered by product code under the column names
            // ClientsWiseProduct and sAMCScheme.
            DbCommand cmd = Command(db, "SELECT cp.sProductCode AS ClientsWiseProduct, p.sSchemeName AS sAMCScheme"
                + " FROM ClientProduct cp INNER JOIN AMCProduct p ON p.sProductCode = cp.sProductCode"
                + " WHERE cp.sClientId = @ClientId AND (@AMCCode = '0' OR p.sAmcCode = @AMCCode) ORDER BY cp.sProductCode",
                "@ClientId", htIn["ClientID"], "@AMCCode", htIn["AMCCode"]);
            Hashtable htOut = new Hashtable();
            // A client with no products gets an empty table under "client", not a missing key.
            htOut.Add("client", db.ExecuteDataSet(cmd).Tables[0]);
            return htOut;
        }

        /// <summary>The client's balance in ProductCode, 0 when he holds none.</summary>
        public Hashtable GetClientAmcProdBalance(Hashtable htIn)
        {
            Hashtable htOut = new Hashtable();
            // GetBalance gives 0 when the client has no ClientProduct row for the product, as with
            // the placeholder code "0".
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
            // The placeholder row "0"/"Select" always comes first, so a product with no configured
            // destination still yields a one-row table.
            dtDestProduct.Rows.Add("0", "Select");
            foreach (DataRow dr in db.ExecuteDataSet(cmd).Tables[0].Rows)
            {
                // The text carries the minimum with two decimals: scheme Alpha Ultra Short Fund
                // with nMinAmount 1000 gives "Alpha Ultra Short Fund MinAmount:1000.00".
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
            // No AMC filter here, and ordering by product code fixes the position of each product
            // in all four lists.
            DbCommand cmd = Command(db, "SELECT cp.sProductCode, p.sSchemeName, cp.nBalance, p.nCommission"
                + " FROM ClientProduct cp INNER JOIN AMCProduct p ON p.sProductCode = cp.sProductCode"
                + " WHERE cp.sClientId = @ClientId ORDER BY cp.sProductCode",
                "@ClientId", htIn["ClientId"]);
            PG_FundsViewBL Logic = new PG_FundsViewBL();
            // Index 0 holds names, 1 balances, 2 commissions and 3 withdrawal requests of the
            // period; every value is followed by '|', so position n in one list is the same
            // product in the others.
            StringBuilder[] arrLists = { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
            foreach (DataRow dr in db.ExecuteDataSet(cmd).Tables[0].Rows)
            {
                arrLists[0].Append(dr["sSchemeName"]).Append('|');
                // "N2" adds the current culture's group separators (10000 becomes "10,000.00" in
                // English cultures), while commissions and withdrawals use plain "0.00".
                arrLists[1].Append(Convert.ToDecimal(dr["nBalance"]).ToString("N2")).Append('|');
                arrLists[2].Append(Convert.ToDecimal(dr["nCommission"]).ToString("0.00")).Append('|');
                // One wallet query per product; Periodicity is handed on as text, and
                // GetPeriodStart treats anything other than d or m as quarterly.
                arrLists[3].Append(Logic.GetLiquidWithdrawalbalance(dr["sProductCode"].ToString(), htIn["ClientId"].ToString(), htIn["Periodicity"].ToString(),
                    ConnectionStatic.WalletConnectionString).ToString("0.00")).Append('|');
            }
            Hashtable htOut = new Hashtable();
            // The cast lets the StringBuilder array bind to Join's object[] parameter, so each
            // list is joined by its text: two products give
            // "A|B|~1,000.00|500.00|~0.50|0.25|~0.00|0.00|", and a client with none gives "~~~".
            htOut.Add("strData", string.Join("~", (object[])arrLists));
            return htOut;
        }

        /// <summary>
        /// Without Flag, checks that CurrentFromProduct may move funds to CurrentToProduct; with Flag "E", moves
        /// PReturnAmount from FromProduct to ToProduct. iRetStatus: 1 done, else the reason.
        /// </summary>
        public Hashtable ProcessFundTransferRequest(Hashtable htIn)
        {
            Database db = new SqlDatabase(htIn["ConnectionString"].ToString());
            // Only the exact string "E" selects execution; a missing, lower-case or other Flag
            // only checks the pair.
            bool bExecute = "E".Equals(htIn["Flag"]);
            object oFromProduct = bExecute ? htIn["FromProduct"] : htIn["CurrentFromProduct"];
            object oToProduct = bExecute ? htIn["ToProduct"] : htIn["CurrentToProduct"];
            // The count of ProductTransferConfig rows for the pair; zero means the move is not
            // allowed.
            object oConfigured = db.ExecuteScalar(Command(db, "SELECT COUNT(*) FROM ProductTransferConfig WHERE sFromProduct = @FromProduct AND sToProduct = @ToProduct",
                "@FromProduct", oFromProduct, "@ToProduct", oToProduct));
            Hashtable htOut = new Hashtable();
            // -1 for an unconfigured pair in both modes; otherwise a check returns 1 without
            // touching any balance, and execution returns TransferFunds' code.
            htOut.Add("iRetStatus", Convert.ToInt32(oConfigured) == 0 ? -1 : bExecute ? TransferFunds(db, htIn) : 1);
            return htOut;
        }

        private static int TransferFunds(Database db, Hashtable htIn)
        {
            // Periodicity arrives as a number here: 1, 2 and 3 pick d, m and q from "dmq" (2 gives
            // "m"); 0 returns -2 before the Substring, and other values make Substring throw,
            // which ServiceCommon returns under "Exception".
            int iPeriodicity = Convert.ToInt32(htIn["Periodicity"]);
            decimal nAmount = Convert.ToDecimal(htIn["PReturnAmount"]);
            object oClientId = htIn["ClientID"];
            if (iPeriodicity == 0)
                return -2;
            // The checks run in a fixed order, so a request failing several gets the first code:
            // -2 periodicity, -8 amount, -7 eligible balance, -4 transfer count.
            if (nAmount <= 0)
                return -8;
            string sPeriodicity = "dmq".Substring(iPeriodicity - 1, 1);
            // Example: 25,000 held with 2,000 requested this period leaves 23,000, so 23,000.01
            // returns -7.
            if (nAmount > GetEligibleBalance(db, oClientId, htIn["FromProduct"], sPeriodicity))
                return -7;
            // Counts transfers out of FromProduct to any destination since the period start; with
            // two already logged, a third returns -4.
            object oTransfers = db.ExecuteScalar(Command(db, "SELECT COUNT(*) FROM FundTransfer WHERE sClientId = @ClientId AND sFromProduct = @FromProduct AND dtTransfer >= @PeriodStart",
                "@ClientId", oClientId, "@FromProduct", htIn["FromProduct"], "@PeriodStart", PG_FundsViewBL.GetPeriodStart(sPeriodicity)));
            if (Convert.ToInt32(oTransfers) >= 2)
                return -4;

            // Both balance updates and the log row share this connection's transaction, so none of
            // them takes effect unless Commit is reached.
            using (DbConnection con = db.CreateConnection())
            {
                con.Open();
                DbTransaction tran = con.BeginTransaction();
                // One statement serves both sides: a negative @Amount debits and a positive one
                // credits.
                const string sAddToBalance = "UPDATE ClientProduct SET nBalance = nBalance + @Amount WHERE sClientId = @ClientId AND sProductCode = @ProductCode";
                db.ExecuteNonQuery(Command(db, sAddToBalance, "@Amount", -nAmount, "@ClientId", oClientId, "@ProductCode", htIn["FromProduct"]), tran);
                // Zero rows updated means the client holds nothing in ToProduct yet, so a row is
                // inserted starting at the amount.
                if (db.ExecuteNonQuery(Command(db, sAddToBalance, "@Amount", nAmount, "@ClientId", oClientId, "@ProductCode", htIn["ToProduct"]), tran) == 0)
                {
                    db.ExecuteNonQuery(Command(db, "INSERT INTO ClientProduct (sClientId, sProductCode, nBalance) VALUES (@ClientId, @ProductCode, @Amount)",
                        "@ClientId", oClientId, "@ProductCode", htIn["ToProduct"], "@Amount", nAmount), tran);
                }
                // This row, stamped with DateTime.Now, is what the count above finds on later
                // calls in the same period.
                db.ExecuteNonQuery(Command(db, "INSERT INTO FundTransfer (sClientId, sFromProduct, sToProduct, nAmount, dtTransfer) VALUES (@ClientId, @FromProduct, @ToProduct, @Amount, @Now)",
                    "@ClientId", oClientId, "@FromProduct", htIn["FromProduct"], "@ToProduct", htIn["ToProduct"], "@Amount", nAmount, "@Now", DateTime.Now), tran);
                tran.Commit();
            }
            return 1;
        }

        /// <summary>
        /// Records the client's request to withdraw Amount from CurrentFromProduct in the wallet. iRetStatus: 1 done, else the reason.
        /// </summary>
        public Hashtable ProcessClientWithdrawRequest(Hashtable htIn)
        {
            // htOut is passed down so RequestWithdrawal can add nMinWithdrawAmt before iRetStatus
            // is added.
            Hashtable htOut = new Hashtable();
            htOut.Add("iRetStatus", RequestWithdrawal(new SqlDatabase(htIn["ConnectionString"].ToString()), htIn, htOut));
            return htOut;
        }

        private static int RequestWithdrawal(Database db, Hashtable htIn, Hashtable htOut)
        {
            int iPeriodicity = Convert.ToInt32(htIn["Periodicity"]);
            decimal nAmount;
            if (iPeriodicity == 0)
                return -2;
            // Convert.ToString turns a missing Amount into "", which fails TryParse; text, zero
            // and negative amounts all return -10. TryParse reads the number in the current
            // culture.
            if (!decimal.TryParse(Convert.ToString(htIn["Amount"]), out nAmount) || nAmount <= 0)
                return -10;
            // A product without an AMCProduct row gives null from ExecuteScalar, which
            // Convert.ToDecimal turns into a minimum of 0.
            decimal nMinAmount = Convert.ToDecimal(db.ExecuteScalar(Command(db, "SELECT nMinAmount FROM AMCProduct WHERE sProductCode = @ProductCode", "@ProductCode", htIn["CurrentFromProduct"])));
            if (nAmount < nMinAmount)
            {
                // Example: minimum 1000 and amount 500 give nMinWithdrawAmt "1000.00" and -9.
                htOut.Add("nMinWithdrawAmt", nMinAmount.ToString("0.00"));
                return -9;
            }
            // Earlier requests of the same period are already deducted, so repeated requests
            // cannot together pass the balance.
            if (nAmount > GetEligibleBalance(db, htIn["ClientID"], htIn["CurrentFromProduct"], "dmq".Substring(iPeriodicity - 1, 1)))
                return -7;

            // The request is only recorded in the wallet database; ClientProduct's balance stays
            // as it is, and the amount lowers later eligible balances through
            // GetLiquidWithdrawalbalance.
            Database dbWallet = new SqlDatabase(ConnectionStatic.WalletConnectionString);
            dbWallet.ExecuteNonQuery(Command(dbWallet, "INSERT INTO LiquidWithdrawal (sClientId, sProductCode, nAmount, dtRequest) VALUES (@ClientId, @ProductCode, @Amount, @Now)",
                "@ClientId", htIn["ClientID"], "@ProductCode", htIn["CurrentFromProduct"], "@Amount", nAmount, "@Now", DateTime.Now));
            return 1;
        }

        /// <summary>The client's balance in a product less his withdrawal requests of the current period.</summary>
        private static decimal GetEligibleBalance(Database db, object oClientId, object oProductCode, string sPeriodicity)
        {
            // Example: 24,000 held and 2,000 requested give 22,000; when requests exceed the
            // balance the result is negative, so every positive amount is refused.
            return GetBalance(db, oClientId, oProductCode)
                - new PG_FundsViewBL().GetLiquidWithdrawalbalance(oProductCode.ToString(), oClientId.ToString(), sPeriodicity, ConnectionStatic.WalletConnectionString);
        }

        private static decimal GetBalance(Database db, object oClientId, object oProductCode)
        {
            object oBalance = db.ExecuteScalar(Command(db, "SELECT nBalance FROM ClientProduct WHERE sClientId = @ClientId AND sProductCode = @ProductCode",
                "@ClientId", oClientId, "@ProductCode", oProductCode));
            // ExecuteScalar gives null when no row matches, which is taken as a balance of 0.
            return oBalance == null ? 0 : Convert.ToDecimal(oBalance);
        }

        /// <summary>A parameterised command; the parameters come as name, value pairs.</summary>
        private static DbCommand Command(Database db, string sQuery, params object[] arrParameters)
        {
            DbCommand cmd = db.GetSqlStringCommand(sQuery);
            // Arguments alternate name, value: even indexes are names and odd ones values, so an
            // odd count throws at i + 1.
            for (int i = 0; i < arrParameters.Length; i += 2)
            {
                object oValue = arrParameters[i + 1];
                // The type follows the value: decimal binds as Decimal, DateTime as DateTime, and
                // everything else, other numeric types and null included, as String; "@Amount",
                // 1000.5m is Decimal, "@ClientId", "C1001" is String.
                db.AddInParameter(cmd, (string)arrParameters[i], oValue is decimal ? DbType.Decimal : oValue is DateTime ? DbType.DateTime : DbType.String, oValue);
            }
            return cmd;
        }
    }
}
