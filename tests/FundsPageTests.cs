/*
 * xUnit tests that drive the running site through the Browser and Site helpers, in the "Site"
 * collection so they share one site and run one after another. The constructor's site.Reset gives
 * every test the same seed data, on which the numbers rest: client C1001 holds P101 25,000, P102
 * 10,000 and P201 5,000, has 2,000 requested from P101 this period, and may move P101 to P102 and
 * P202. Browser.Options lists a drop-down as value=text pairs, with "*" before the selected one.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The jobs of the funds page, through the running site.</summary>
[Collection("Site")]
public class FundsPageTests
{
    /// <summary>
    /// Both product lists start with the placeholder "0=Select", then the client's products by
    /// code.
    /// </summary>
    private const string ClientProducts = "0=Select, P101=Alpha Liquid Fund, P102=Alpha Ultra Short Fund, P201=Beta Money Market Fund";

    public FundsPageTests(Site site)
    {
        site.Reset();
    }

    [Fact]
    public void SignedInPageCarriesTheClientAndListsHisProducts()
    {
        Browser browser = Browser.SignedIn();
        Dictionary<string, string> fields = browser.Fields();

        // The hidden fields echo the session values stored at sign-in.
        Assert.Equal(new[] { "D01", "G01", "7", "C1001" }, new[] { fields["hdDealerCode"], fields["hdGroupCode"], fields["hdGroupId"], fields["hdClientId"] });
        Assert.Equal(ClientProducts, browser.Options("ddlMoveFrom").Replace("*", ""));
        Assert.Equal(ClientProducts, browser.Options("ddlWDFrom").Replace("*", ""));
        Assert.Contains(">No records found<", browser.Page);
    }

    [Fact]
    public void WithoutSessionThePageSendsToTheSignInWithTheMessage()
    {
        Browser browser = new Browser();
        // Without a session the page answers with a script call RedirectToUrl('../…') instead of
        // an HTTP redirect; the pattern takes the address after "../".
        string sUrl = Regex.Match(browser.Get("FundsView.aspx"), @"RedirectToUrl\('\.\./([^']+)'\)").Groups[1].Value;

        Assert.StartsWith("common/Login.aspx?Msg=", sUrl);
        Assert.Contains("Your session has expired. Please sign in again.", browser.Get(sUrl));
    }

    [Fact]
    public void WithdrawFromShowsTheProductsBalance()
    {
        Browser browser = Browser.SignedIn();

        browser.PostBack("ddlWDFrom", "ddlWDFrom", "P102");
        // lblWDBalance shows the plain ClientProduct balance with no requests deducted; the
        // placeholder "0" has no row, so it shows 0.00.
        Assert.Equal("10,000.00", browser.Text("lblWDBalance"));
        browser.PostBack("ddlWDFrom", "ddlWDFrom", "0");
        Assert.Equal("0.00", browser.Text("lblWDBalance"));
    }

    [Fact]
    public void CsvLinkAnswersWithTheReportFile()
    {
        Browser browser = Browser.SignedIn();

        // The link's posted name is the control's ID plus "$lnkCSV"; the file name depends on
        // FileName surviving the postback.
        browser.PostBack("FTReportGridUC1$lnkCSV");
        Assert.Equal("attachment; filename=Funds.csv", string.Join(";", browser.Response.Content.Headers.GetValues("Content-Disposition")));
    }

    [Fact]
    public void ConfiguredMoveFromLoadsDestinationsBalanceAndGrid()
    {
        Browser browser = Browser.SignedIn();

        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P101");
        // lblFromBalance is the eligible balance, 25,000 less the 2,000 requested, while the grid
        // shows the full 25,000.
        Assert.Equal("0=Select, *P102=Alpha Ultra Short Fund MinAmount:1000.00, P202=Beta Overnight Fund MinAmount:100.00", browser.Options("ddlMoveTo"));
        Assert.Equal("23,000.00", browser.Text("lblFromBalance"));
        Assert.Matches("<tr class=\"tcH\">\\s*<td[^>]*>Alpha Liquid Fund</td><td[^>]*>25,000.00</td>", browser.Page);
        Assert.Matches("<td[^>]*>Alpha Ultra Short Fund</td><td[^>]*>10,000.00</td>\\s*</tr><tr class=\"grdRows stTxt\">\\s*<td[^>]*>Beta Money Market Fund</td><td[^>]*>5,000.00</td>", browser.Page);
    }

    [Fact]
    public void MoveFromWithoutDestinationSaysSo()
    {
        Browser browser = Browser.SignedIn();

        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P201");
        // P201 has no ProductTransferConfig row, so it has no destination.
        Assert.Equal("Unit Allocation is not configured for this Product.", browser.Text("lblMessage"));
    }

    [Fact]
    public void MoveToShowsTheClientsBalanceInIt()
    {
        // Inserted before sign-in, so the first load already sees it.
        Site.Sql("INSERT INTO ClientProduct (sClientId, sProductCode, nBalance) VALUES ('C1001', 'P202', 750);");
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P101");

        browser.PostBack("ddlMoveTo", "ddlMoveTo", "P202");
        Assert.Equal("750.00", browser.Text("lblToBalance"));
    }

    [Fact]
    public void RefreshShowsWhatTheDatabaseHoldsNow()
    {
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P101");

        // Changed behind the page, so the refresh must read again: 30,000 less 2,000 gives 28,000.
        Site.Sql("UPDATE ClientProduct SET nBalance = 30000 WHERE sProductCode = 'P101';");
        browser.PostBack("btnRefresh");
        Assert.Equal("28,000.00", browser.Text("lblFromBalance"));
        Assert.Matches("<td[^>]*>Alpha Liquid Fund</td><td[^>]*>30,000.00</td>", browser.Page);
    }

    [Fact]
    public void AllocateFundsChecksTheProductPair()
    {
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P101");

        // P101 to the preselected P102 is a configured pair, so the panel opens with no message;
        // P201 has no pair.
        browser.PostBack("btnAllocateFunds");
        Assert.Contains("<div id=\"dvAllocateFund\" class=\"row pA2 bdr\" style=\"display:block;\">", browser.Page);
        Assert.Equal("", browser.Text("lblMessage"));

        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P201");
        browser.PostBack("btnAllocateFunds");
        Assert.Equal("The Fund Transfer Service is not configured for the Product Category. Please contact customer care.", browser.Text("lblMessage"));
    }

    [Fact]
    public void SubmittedAllocationMovesTheFunds()
    {
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P101");
        browser.PostBack("btnAllocateFunds");

        browser.PostBack("btnSubmitAllocateFund", "txtAllocAmount", "abc");
        Assert.Equal("Invalid Amount.", browser.Text("lblMessage"));

        browser.PostBack("btnSubmitAllocateFund", "txtAllocAmount", "24500");
        Assert.Equal("Minimum amount should be Rs 1000.00", browser.Text("lblMessage"));

        // 1,000.50 moves: P101 goes from 25,000 to 23,999.50 and P102 from 10,000 to 11,000.50;
        // Site.Sql returns one row per line.
        browser.PostBack("btnSubmitAllocateFund", "txtAllocAmount", "1000.50");
        Assert.Equal("23999.5|11000.5", Site.Sql("SELECT nBalance FROM ClientProduct WHERE sProductCode IN ('P101', 'P102') ORDER BY sProductCode;").Replace("\n", "|"));
        Assert.Matches("<td[^>]*>Alpha Liquid Fund</td><td[^>]*>23,999.50</td>", browser.Page);
        Assert.Matches("<td[^>]*>Alpha Ultra Short Fund</td><td[^>]*>11,000.50</td>", browser.Page);
    }

    [Fact]
    public void RefusedAllocationKeepsTheProductAndTheReason()
    {
        // Two transfers out of P102 dated now reach the limit of two a period, so the third is
        // refused before any balance moves.
        Site.Sql("INSERT INTO FundTransfer (sClientId, sFromProduct, sToProduct, nAmount, dtTransfer) VALUES ('C1001', 'P102', 'P101', 10, CURRENT_TIMESTAMP), ('C1001', 'P102', 'P101', 10, CURRENT_TIMESTAMP);");
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P102");
        browser.PostBack("btnAllocateFunds");

        browser.PostBack("btnSubmitAllocateFund", "txtAllocAmount", "1000");
        Assert.Equal("Fund Transfer can be allowed only two times in a computation period", browser.Text("lblMessage"));
        Assert.Contains("*P102=", browser.Options("ddlMoveFrom"));
        // P102 has no withdrawal requests, so its eligible balance equals its 10,000.
        Assert.Equal("10,000.00", browser.Text("lblFromBalance"));
    }

    [Fact]
    public void SubmittedWithdrawalIsRecordedAndDeducted()
    {
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlWDFrom", "ddlWDFrom", "P101");

        // The balance changes after the product was chosen; the eligible balance is then 24,000
        // less 2,000, so 23,000.01 is refused, and the label shows the re-read 24,000.
        Site.Sql("UPDATE ClientProduct SET nBalance = 24000 WHERE sProductCode = 'P101';");
        browser.PostBack("btnWDSubmit", "txtWDAmount", "23000.01");
        Assert.Equal("Fund Withdrawal Amount is more than eligible Amount.", browser.Text("lblMessage"));
        Assert.Equal("24,000.00", browser.Text("lblWDBalance"));

        browser.PostBack("btnWDSubmit", "txtWDAmount", "1500");
        Assert.Equal("", browser.Text("lblMessage"));
        // The only request not of 2,000 is the new one, stored as 1500.
        Assert.Equal("1500", Site.Sql("SELECT nAmount FROM LiquidWithdrawal WHERE nAmount <> 2000;"));
        browser.PostBack("ddlMoveFrom", "ddlMoveFrom", "P101");
        // 24,000 less 2,000 and 1,500 gives 20,500.
        Assert.Equal("20,500.00", browser.Text("lblFromBalance"));
    }

    [Fact]
    public void ClearWithdrawalEmptiesTheAmountAndTheMessage()
    {
        Browser browser = Browser.SignedIn();
        browser.PostBack("ddlWDFrom", "ddlWDFrom", "P101");
        browser.PostBack("btnWDSubmit", "txtWDAmount", "x");
        Assert.Equal("Invalid Amount.", browser.Text("lblMessage"));

        browser.PostBack("btnWDClear", "txtWDAmount", "");
        Assert.Equal("", browser.Text("lblMessage"));
    }
}
