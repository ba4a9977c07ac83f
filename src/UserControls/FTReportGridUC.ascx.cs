/*
 * Builds its child controls in OnInit from properties set on the control: CSV and Print links
 * first when ViewControls is on, then a GridView styled by the CSS, paging, width and empty-text
 * properties. FileName is kept across postbacks in control state, and a click on the CSV link
 * replaces the page's response with the grid's rows as a file.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The report area: a grid styled by the page's settings and, when ViewControls is on, the CSV and Print links.
/// </summary>
public class FTReportGridUC : UserControl
{
    protected GridView gvReport;
    protected LinkButton lnkCSV;
    protected HyperLink lnkPrint;

    public string GridHeaderCss { get; set; }
    public string GridRowCss { get; set; }
    public string GridAltRowCss { get; set; }
    public string GridPagerCss { get; set; }
    public string EmptyDataText { get; set; }
    public string ColumnAlignment { get; set; }
    public bool GridPaging { get; set; }
    public bool CustomPaging { get; set; }
    public Unit Width { get; set; }
    public bool EmailReport { get; set; }
    public bool CSVReport { get; set; }
    public bool PrintReport { get; set; }
    public bool ViewControls { get; set; }
    public string FileName { get; set; }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // The page sets FileName on its first load only and turns view state off: keep it in control state.
        Page.RegisterRequiresControlState(this);

        // The links are created only here, so ViewControls, CSVReport and PrintReport must be set
        // by Init; setting them later neither adds nor hides the links.
        if (ViewControls)
        {
            lnkCSV = new LinkButton();
            lnkCSV.ID = "lnkCSV";
            lnkCSV.Text = "CSV";
            lnkCSV.Visible = CSVReport;
            // Wiring Click during Init lets the recreated link, under the same ID, raise the event
            // on postback; its posted name is the control's ID plus "$lnkCSV".
            lnkCSV.Click += new EventHandler(lnkCSV_Click);
            Controls.Add(lnkCSV);
            Controls.Add(new LiteralControl("&nbsp;"));

            lnkPrint = new HyperLink();
            lnkPrint.ID = "lnkPrint";
            lnkPrint.Text = "Print";
            // Printing runs in the browser, and this link causes no postback.
            lnkPrint.NavigateUrl = "javascript:window.print();";
            lnkPrint.Visible = PrintReport;
            Controls.Add(lnkPrint);
        }

        gvReport = new GridView();
        gvReport.ID = "gvReport";
        gvReport.Width = Width;
        gvReport.HeaderStyle.CssClass = GridHeaderCss;
        gvReport.RowStyle.CssClass = GridRowCss;
        gvReport.AlternatingRowStyle.CssClass = GridAltRowCss;
        gvReport.PagerStyle.CssClass = GridPagerCss;
        // Shown when the bound source has no rows.
        gvReport.EmptyDataText = EmptyDataText;
        gvReport.AllowPaging = GridPaging;
        gvReport.RowDataBound += new GridViewRowEventHandler(gvReport_RowDataBound);
        Controls.Add(gvReport);
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        gvReport.DataSource = new object[0];
        gvReport.DataBind();
    }

    protected override object SaveControlState()
    {
        // Only FileName is saved; a null FileName comes back as null.
        return FileName;
    }

    protected override void LoadControlState(object savedState)
    {
        // Runs on postback before Load, restoring the value the page set on its first load.
        FileName = (string)savedState;
    }

    private void gvReport_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // ColumnAlignment lists HorizontalAlign names by column, case-insensitive: "Left,right"
        // aligns the first two cells, later cells keep their alignment and extra names are
        // ignored. Header rows raise this event too, so headers get the same alignment.
        string[] arrAlignment = (ColumnAlignment ?? "").Split(',');
        for (int i = 0; i < e.Row.Cells.Count && i < arrAlignment.Length; i++)
        {
            e.Row.Cells[i].HorizontalAlign = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), arrAlignment[i], true);
        }
    }

    private void lnkCSV_Click(object sender, EventArgs e)
    {
        StringBuilder sbCSV = new StringBuilder();
        foreach (GridViewRow row in gvReport.Rows)
        {
            string[] arrCells = new string[row.Cells.Count];
            for (int i = 0; i < arrCells.Length; i++)
            {
                // Bound cells hold HTML-encoded text, and decoding turns "&amp;" back into "&";
                // cells are joined with commas and no quoting.
                arrCells[i] = HttpUtility.HtmlDecode(row.Cells[i].Text);
            }
            sbCSV.AppendLine(string.Join(",", arrCells));
        }

        // Clear drops what the page had buffered and End stops the page, so the response holds
        // only the CSV; FileName "Funds" gives "attachment; filename=Funds.csv".
        Response.Clear();
        Response.ContentType = "text/csv";
        Response.AddHeader("Content-Disposition", "attachment; filename=" + FileName + ".csv");
        Response.Write(sbCSV.ToString());
        Response.End();
    }
}
