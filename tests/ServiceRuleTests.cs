using System;
using System.IO;
using FT.PaymentGateway;
using Xunit;

/// <summary>The rules the jobs rest on, through the service classes on a fresh sample database.</summary>
public class ServiceRuleTests
{
    private readonly string sDatabaseFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    public ServiceRuleTests()
    {
        Site.Sql(File.ReadAllText(Path.Combine(Site.Root, "src", "App_Data", "schema.sql")) + File.ReadAllText(Path.Combine(Site.Root, "stubs", "sample.sql")), sDatabaseFile);
    }

    private string ConnectionString
    {
        get { return "Data Source=" + sDatabaseFile; }
    }

    private void Withdrawal(string sProductCode, DateTime dtRequest)
    {
        Site.Sql(string.Format("INSERT INTO LiquidWithdrawal (sClientId, sProductCode, nAmount, dtRequest) VALUES ('C1001', '{0}', 100, '{1:yyyy-MM-dd HH:mm:ss}');", sProductCode, dtRequest), sDatabaseFile);
    }

    [Fact]
    public void WithdrawalRequestsCountFromTheStartOfTheCurrentPeriod()
    {
        DateTime dtToday = DateTime.Today;
        DateTime dtMonth = new DateTime(dtToday.Year, dtToday.Month, 1);
        DateTime dtQuarter = new DateTime(dtToday.Year, (dtToday.Month - 1) / 3 * 3 + 1, 1);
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
        Assert.Equal(0m, Logic.GetLiquidWithdrawalbalance("P101", "C2002", "q", ConnectionString));
    }
}
