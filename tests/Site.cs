/*
 * Starts the web site once for every test in the "Site" collection: it deletes the shared database
 * file, runs start.sh on port 18080 and polls the login page until it answers. Sql runs any SQL
 * text through the sqlite3 command and returns its trimmed output, and Reset uses it to reload the
 * sample rows between tests. Browser keeps cookies and the last page it got, reads the form's
 * fields from that page with regular expressions, and posts them back to FundsView.aspx the way an
 * ASP.NET page expects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>The site as the README starts it (start.sh on its own port), on a fresh sample database.</summary>
public class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:18080/";
    public static readonly string Root = FindRoot();
    public static readonly string DatabaseFile = Path.Combine(Root, "src", "App_Data", "funds.db");
    private readonly Process process;

    public Site()
    {
        // Removes any database file left from an earlier run before the site starts.
        File.Delete(DatabaseFile);
        ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { UseShellExecute = false };
        start.EnvironmentVariables["PORT"] = "18080";
        process = Process.Start(start);
        // Polls up to 240 times at 500 ms, so start-up may take about two minutes before the
        // timeout is thrown.
        for (int i = 0; i < 240; i++)
        {
            try
            {
                // Any failure, a refused connection or a non-success status, reaches the catch
                // wrapped in an AggregateException by Wait and is retried.
                new HttpClient().GetStringAsync(Url + "common/Login.aspx").Wait();
                return;
            }
            catch (AggregateException)
            {
                Thread.Sleep(500);
            }
        }
        throw new TimeoutException("the site did not start");
    }

    /// <summary>Puts the sample rows back.</summary>
    public void Reset()
    {
        // Empties each table the sample script fills and appends that script, so one sqlite3 run
        // restores the rows.
        Sql("DELETE FROM ClientProduct; DELETE FROM ProductTransferConfig; DELETE FROM FundTransfer; DELETE FROM LiquidWithdrawal;"
            + " DELETE FROM AMCProduct; DELETE FROM AMCMaster;" + File.ReadAllText(Path.Combine(Root, "stubs", "sample.sql")));
    }

    public static string Sql(string sSql, string sDatabaseFile = null)
    {
        // With no file given it works on the site's own database; ServiceRuleTests passes its own
        // file instead.
        ProcessStartInfo start = new ProcessStartInfo("sqlite3", sDatabaseFile ?? DatabaseFile) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process sqlite = Process.Start(start))
        {
            sqlite.StandardInput.Write(sSql);
            // Closing input ends sqlite3's script so it runs and exits; left open, ReadToEnd below
            // would wait forever.
            sqlite.StandardInput.Close();
            // In sqlite3's default output, rows are split by newlines and columns by '|', which is
            // why the tests compare text like "C1001|P101|P202|23000".
            string sOutput = sqlite.StandardOutput.ReadToEnd().Trim();
            sqlite.WaitForExit();
            return sOutput;
        }
    }

    public void Dispose()
    {
        // Sends SIGTERM to the process that start.sh runs in, then waits up to ten seconds for it
        // to end.
        Process.Start("kill", "-TERM " + process.Id).WaitForExit();
        process.WaitForExit(10000);
    }

    private static string FindRoot()
    {
        string sDir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(sDir, "start.sh")))
        {
            // BaseDirectory ends in a slash, and without TrimEnd GetDirectoryName would return the
            // same folder and the loop would never climb.
            sDir = Path.GetDirectoryName(sDir.TrimEnd('/'));
        }
        return sDir;
    }
}

/// <summary>
/// Test classes marked with [Collection("Site")] share one Site instance, so the site starts once
/// for them all.
/// </summary>
[CollectionDefinition("Site")]
public class SiteCollection : ICollectionFixture<Site>
{
}

/// <summary>A browser's side of the page: cookies, the form's fields, and full postbacks.</summary>
public class Browser
{
    /// <summary>
    /// The cookie container carries the session cookie from the login post into every later
    /// request.
    /// </summary>
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site.Url) };
    public string Page;
    public HttpResponseMessage Response;

    public static Browser SignedIn()
    {
        Browser browser = new Browser();
        browser.Send(HttpMethod.Post, "common/Login.aspx", new Dictionary<string, string>
        {
            { "ClientId", "C1001" }, { "DealerCode", "D01" }, { "GrpCode", "G01" }, { "GrpId", "7" }, { "Periodicity", "d" }
        });
        return browser;
    }

    public string Get(string sUrl)
    {
        return Send(HttpMethod.Get, sUrl, null);
    }

    /// <summary>The form's fields as the browser would send them, buttons left out.</summary>
    public Dictionary<string, string> Fields()
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Page, "<input[^>]*>"))
        {
            // Inputs without a name are skipped, and submit buttons are left out so that a
            // postback sends only the button chosen.
            string sName = Regex.Match(input.Value, " name=\"([^\"]+)\"").Groups[1].Value;
            if (sName != "" && !input.Value.Contains("type=\"submit\""))
            {
                fields[sName] = WebUtility.HtmlDecode(Regex.Match(input.Value, " value=\"([^\"]*)\"").Groups[1].Value);
            }
        }
        foreach (Match select in Regex.Matches(Page, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            Match option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            // Uses the selected option, else the first one, as a browser would; a list with no
            // options gives an empty string.
            fields[select.Groups[1].Value] = option.Success ? option.Groups[1].Value : Regex.Match(select.Value, "<option value=\"([^\"]*)\"").Groups[1].Value;
        }
        return fields;
    }

    /// <summary>Posts the form back as the browser does: a button by its name, else a control's change or a link.</summary>
    public string PostBack(string sTarget, params string[] arrNameValue)
    {
        Dictionary<string, string> fields = Fields();
        // A button is sent by its own name with an empty __EVENTTARGET, while any other target
        // goes in __EVENTTARGET as a control's change or link would.
        fields["__EVENTTARGET"] = sTarget.StartsWith("btn") ? "" : sTarget;
        if (sTarget.StartsWith("btn"))
        {
            fields[sTarget] = "x";
        }
        for (int i = 0; i < arrNameValue.Length; i += 2)
        {
            // Applied last, so the caller's values replace what the page showed, for example a new
            // choice in a list.
            fields[arrNameValue[i]] = arrNameValue[i + 1];
        }
        return Send(HttpMethod.Post, "FundsView.aspx", fields);
    }

    /// <summary>The text of the element with that id.</summary>
    public string Text(string sId)
    {
        // Reads only the text up to the element's first child tag; with no match it returns an
        // empty string.
        return WebUtility.HtmlDecode(Regex.Match(Page, "id=\"" + sId + "\"[^>]*>([^<]*)<").Groups[1].Value);
    }

    /// <summary>The options of a list as value=text, the selected one marked with *.</summary>
    public string Options(string sName)
    {
        string sSelect = Regex.Match(Page, "<select name=\"" + sName + "\".*?</select>", RegexOptions.Singleline).Value;
        List<string> options = new List<string>();
        // For a list with two options, the second selected, the result reads like "P101=First,
        // *P102=Second".
        foreach (Match option in Regex.Matches(sSelect, "<option( selected=\"selected\")? value=\"([^\"]*)\">([^<]*)<"))
        {
            options.Add((option.Groups[1].Success ? "*" : "") + option.Groups[2].Value + "=" + WebUtility.HtmlDecode(option.Groups[3].Value));
        }
        return string.Join(", ", options);
    }

    private string Send(HttpMethod method, string sUrl, Dictionary<string, string> fields)
    {
        HttpRequestMessage request = new HttpRequestMessage(method, sUrl);
        if (fields != null)
        {
            request.Content = new FormUrlEncodedContent(fields);
        }
        // Blocks on the request; Page and Response are replaced on each call, so Fields, Text and
        // Options always read the latest page.
        Response = client.SendAsync(request).Result;
        Page = Response.Content.ReadAsStringAsync().Result;
        return Page;
    }
}
