/*
 * Each test gets a new instance of this class, so each test builds its own SQLite file in a new
 * temporary folder from the schema and sample scripts and points the DataDirectory setting there.
 * The tests then drive PG_FundsViewBL directly, or the ClientFundTransfer operations through
 * ServiceCommon.Run, and check the returned status codes and the table rows left behind. Run and
 * its Transfer wrapper add the connection string and client id to every request.
 */
using System;
using System.Collections;
using System.IO;
using FT.PaymentGateway;
using Xunit;

/// <summary>The rules the jobs rest on, through the service classes on a fresh sample database.</summary>
public class ServiceRuleTests
{
    /// <summary>
    /// Path of this instance's database, also used by the direct sqlite3 checks in each test.
    /// </summary>
    private readonly string sDatabaseFile;

    /// <summary>A fresh database, which is the wallet too (App.config).</summary>
    public ServiceRuleTests()
    {
        string sDataDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(sDataDirectory);
        AppDomain.CurrentDomain.SetData("DataDirectory", sDataDirectory);
        sDatabaseFile = Path.Combine(sDataDirectory, "funds.db");
        Site.Sql(File.ReadAllText(Path.Combine(Site.Root, "src", "App_Data", "schema.sql")) + File.ReadAllText(Path.Combine(Site.Root, "stubs", "sample.sql")), sDatabaseFile);
    }

    private string ConnectionString
    {
        get { return "Data Source=" + sDatabaseFile; }
    }

    private void Withdrawal(string sProductCode, DateTime dtRequest)
    {
        // Adds a 100 withdrawal for client C1001, with the time written as text in yyyy-MM-dd
        // HH:mm:ss form.
        Site.Sql(string.Format("INSERT INTO LiquidWithdrawal (sClientId, sProductCode, nAmount, dtRequest) VALUES ('C1001', '{0}', 100, '{1:yyyy-MM-dd HH:mm:ss}');", sProductCode, dtRequest), sDatabaseFile);
    }

    [Fact]
    public void WithdrawalRequestsCountFromTheStartOfTheCurrentPeriod()
    {
        DateTime dtToday = DateTime.Today;
        DateTime dtMonth = new DateTime(dtToday.Year, dtToday.Month, 1);
        // Gives the first month of the quarter: for August, (8 - 1) / 3 * 3 + 1 = 7, so the
        // quarter starts on July 1.
        DateTime dtQuarter = new DateTime(dtToday.Year, (dtToday.Month - 1) / 3 * 3 + 1, 1);
        // Each product gets one row exactly on its period start and one a second earlier, so an
        // expected 100 shows the boundary row is counted and the earlier row is not.
        Withdrawal("P202", dtToday);
        Withdrawal("P202", dtToday.AddSeconds(-1));
        Withdrawal("P102", dtMonth);
        Withdrawal("P102", dtMonth.AddSeconds(-1));
        Withdrawal("P201", dtQuarter);
        Withdrawal("P201", dtQuarter.AddSeconds(-1));
        PG_FundsViewBL Logic = new PG_FundsViewBL();

        Assert.Equal(100m, Logic.GetLiquidWithdrawalbalance("P202", "C1001", "d", ConnectionString));
        Assert.Equal(100m, Logic.GetLiquidWithdrawalbalance("P102", "C1001", "m", ConnectionString));
        Assert.Equal(100m, Logic.GetLiquidWithdrawalbalance("P201", "C1001", "q", ConnectionString));
        // A client and product with no inserted rows is expected to give 0, not an error.
        Assert.Equal(0m, Logic.GetLiquidWithdrawalbalance("P101", "C2002", "q", ConnectionString));
    }

    /// <summary>
    /// Takes name/value pairs in order; a later pair with the same name replaces the preset
    /// ConnectionString or ClientID. An odd count throws when it reads past the end.
    /// </summary>
    private int Run(string sOperation, params object[] arrNameValue)
    {
        Hashtable htIn = new Hashtable { { "ConnectionString", ConnectionString }, { "ClientID", "C1001" } };
        for (int i = 0; i < arrNameValue.Length; i += 2)
        {
            htIn[arrNameValue[i]] = arrNameValue[i + 1];
        }
        Hashtable htOut = ServiceCommon.Run("ClientFundTransfer." + sOperation, htIn);
        // Fails with the service's own exception text when the result carries an Exception entry,
        // before the status is read.
        Assert.False(htOut.Contains("Exception"), Convert.ToString(htOut["Exception"]));
        // The cast needs iRetStatus to be present as a boxed int.
        return (int)htOut["iRetStatus"];
    }

    private int Transfer(string sFromProduct, string sToProduct, decimal nAmount, int iPeriodicity = 1)
    {
        return Run("ProcessFundTransferRequest", "Flag", "E", "FromProduct", sFromProduct, "ToProduct", sToProduct, "PReturnAmount", nAmount, "Periodicity", iPeriodicity);
    }

    [Fact]
    public void TransferNeedsAConfiguredPair()
    {
        // Without Flag the pair is passed as CurrentFromProduct and CurrentToProduct; P101 to P202
        // gives 1 and the reverse gives -1.
        Assert.Equal(1, Run("ProcessFundTransferRequest", "CurrentFromProduct", "P101", "CurrentToProduct", "P202"));
        Assert.Equal(-1, Run("ProcessFundTransferRequest", "CurrentFromProduct", "P202", "CurrentToProduct", "P101"));
        Assert.Equal(-1, Transfer("P201", "P101", 100));
    }

    [Fact]
    public void TransferIsRefusedWithoutPeriodOrAmountOrEligibleBalance()
    {
        Assert.Equal(-2, Transfer("P101", "P102", 100, 0));
        Assert.Equal(-8, Transfer("P101", "P102", 0));
        // P101 holds 25000, yet 23000.01 is refused while 23000 is accepted in the next test, so
        // the allowed amount is below the full balance.
        Assert.Equal(-7, Transfer("P101", "P102", 23000.01m));
        // Both balances still match the sample values, so the three refusals changed no rows.
        Assert.Equal("25000|10000", Site.Sql("SELECT nBalance FROM ClientProduct WHERE sProductCode IN ('P101', 'P102') ORDER BY sProductCode;", sDatabaseFile).Replace("\n", "|"));
    }

    [Fact]
    public void TransferMovesFundsInOneGoAtMostTwiceAPeriod()
    {
        Assert.Equal(1, Transfer("P101", "P202", 23000));
        // 25000 - 23000 leaves 2000 on P101, and P202 reads 23000.
        Assert.Equal("2000|23000", Site.Sql("SELECT nBalance FROM ClientProduct WHERE sProductCode IN ('P101', 'P202') ORDER BY sProductCode;", sDatabaseFile).Replace("\n", "|"));
        Assert.Equal("C1001|P101|P202|23000", Site.Sql("SELECT sClientId, sFromProduct, sToProduct, nAmount FROM FundTransfer;", sDatabaseFile));

        // Restores P101's balance so the next two requests can only be stopped by the per-period
        // count.
        Site.Sql("UPDATE ClientProduct SET nBalance = 25000 WHERE sProductCode = 'P101';", sDatabaseFile);
        Assert.Equal(1, Transfer("P101", "P102", 100));
        // The third transfer from P101 in this period is the one refused, with -4.
        Assert.Equal(-4, Transfer("P101", "P102", 100));
        // The reverse pair, P102 to P101, is still accepted after that refusal.
        Assert.Equal(1, Transfer("P102", "P101", 100));
    }

    [Fact]
    public void WithdrawalNeedsPeriodValidAmountMinimumAndEligibleBalance()
    {
        Assert.Equal(-2, Run("ProcessClientWithdrawRequest", "CurrentFromProduct", "P101", "Amount", "1000", "Periodicity", 0));
        // Amount travels as a string here, so both unparsable and negative text are expected to
        // give -10.
        Assert.Equal(-10, Run("ProcessClientWithdrawRequest", "CurrentFromProduct", "P101", "Amount", "abc", "Periodicity", 1));
        Assert.Equal(-10, Run("ProcessClientWithdrawRequest", "CurrentFromProduct", "P101", "Amount", "-5", "Periodicity", 1));
        Assert.Equal(-9, Run("ProcessClientWithdrawRequest", "CurrentFromProduct", "P101", "Amount", "499.99", "Periodicity", 1));
        Assert.Equal(1, Run("ProcessClientWithdrawRequest", "CurrentFromProduct", "P101", "Amount", "22000", "Periodicity", 1));
        // This 1000.01 request uses Periodicity 2 and gets -7.
        Assert.Equal(-7, Run("ProcessClientWithdrawRequest", "CurrentFromProduct", "P101", "Amount", "1000.01", "Periodicity", 2));
        // Only the 22000 request adds a row; the 2000 row is not written by this test, so it comes
        // from the seed scripts.
        Assert.Equal("2000|22000", Site.Sql("SELECT nAmount FROM LiquidWithdrawal ORDER BY nAmount;", sDatabaseFile).Replace("\n", "|"));
    }
}
