using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


public partial class PG_FundsView
{
    protected HtmlForm frmFundsView;
    protected ScriptManager smFundsView;

    protected HtmlInputHidden hdClientId;
    protected HtmlInputHidden hdGroupId;
    protected HtmlInputHidden hdDealerCode;
    protected HtmlInputHidden hdGroupCode;
    protected HtmlInputHidden hdManagerIP;
    protected HtmlInputHidden hdbalance;
    protected HtmlInputHidden hdWDFlag;
    protected HtmlInputHidden hdIndex;
    protected HtmlInputHidden hdProduct;
    protected HtmlInputHidden hdPeriodicity;
    protected HtmlInputHidden hdConString;
    protected HtmlInputHidden hdOdinUser;
    protected HtmlInputHidden hidErrMsgTitle;

    protected HtmlGenericControl ocDiv;
    protected FTReportGridUC FTReportGridUC1;

    protected HtmlGenericControl divProduct;
    protected HtmlTable tblProduct;
    protected GridView gvProductBalance;
    protected FTWebControl.FTWebButton btnAllocateFunds;
    protected FTWebControl.FTWebButton btnWithdrawFunds;
    protected FTWebControl.FTWebButton btnRefresh;

    protected HtmlGenericControl dvAllocateFund;
    protected UpdatePanel udpAllocFund;
    protected FTWebControl.FTWebLiteral lblAMC;
    protected DropDownList ddlMoveFrom;
    protected FTWebControl.FTWebLiteral FTWebLiteral1;
    protected FTWebControl.FTWebLabel lblFromBalance;
    protected FTWebControl.FTWebLiteral FTWebLiteral2;
    protected DropDownList ddlMoveTo;
    protected FTWebControl.FTWebLiteral FTWebLiteral3;
    protected Label lblToBalance;
    protected FTWebControl.FTWebLiteral FTWebLiteral4;
    protected TextBox txtAllocAmount;
    protected FTWebControl.FTWebButton btnSubmitAllocateFund;
    protected FTWebControl.FTWebButton btnClearAllocateFund;

    protected HtmlGenericControl dvWithdrawFund;
    protected UpdatePanel udpWithdrawFunds;
    protected FTWebControl.FTWebLiteral FTWebLiteral5;
    protected DropDownList ddlWDFrom;
    protected FTWebControl.FTWebLiteral FTWebLiteral6;
    protected Label lblWDBalance;
    protected FTWebControl.FTWebLiteral FTWebLiteral7;
    protected TextBox txtWDAmount;
    protected FTWebControl.FTWebButton btnWDSubmit;
    protected FTWebControl.FTWebButton btnWDClear;

    protected FTWebControl.FTWebLabel lblMessage;
    protected HtmlGenericControl CustArea11Alloc;
    protected HtmlGenericControl CustArea12Withdrawal;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        Theme = "Blue";
        InitializeCulture();
        BuildPageLayout();
    }

    private void BuildPageLayout()
    {
        AddLiteral(this, "\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");

        HtmlHead head = new HtmlHead("head");
        head.Controls.Add(new HtmlTitle());
        Controls.Add(head);

        AddLiteral(this, "\r\n<body>\r\n");

        frmFundsView = new HtmlForm();
        frmFundsView.ID = "frmFundsView";
        Controls.Add(frmFundsView);
        BuildForm(frmFundsView);

        AddLiteral(this, "\r\n</body>\r\n</html>\r\n");
    }

    private void BuildForm(Control form)
    {
        AddLiteral(form, "\r\n    <div id=\"divResize\">\r\n    ");

        smFundsView = new ScriptManager();
        smFundsView.ID = "smFundsView";
        smFundsView.Scripts.Add(new ScriptReference("FundsView.js"));
        form.Controls.Add(smFundsView);
        AddLiteral(form, "\r\n\r\n    ");

        hdClientId = AddHidden(form, "hdClientId", null);
        hdGroupId = AddHidden(form, "hdGroupId", null);
        hdDealerCode = AddHidden(form, "hdDealerCode", "");
        hdGroupCode = AddHidden(form, "hdGroupCode", "");
        hdManagerIP = AddHidden(form, "hdManagerIP", "");
        hdbalance = AddHidden(form, "hdbalance", "");
        hdWDFlag = AddHidden(form, "hdWDFlag", "");
        hdIndex = AddHidden(form, "hdIndex", "");
        hdProduct = AddHidden(form, "hdProduct", null);
        hdPeriodicity = AddHidden(form, "hdPeriodicity", null);
        hdConString = AddHidden(form, "hdConString", "");
        hdOdinUser = AddHidden(form, "hdOdinUser", "");
        hidErrMsgTitle = AddHidden(form, "hidErrMsgTitle", null);

        AddLiteral(form, "\r\n    <div id=\"wrapperPopup\" style=\"height: auto;\">\r\n        <div class=\"boxNB\">\r\n            <div id=\"divStyle\">\r\n                <div class=\"pA2\" style=\"height:250px\">\r\n                    <div class=\"userctrl\">\r\n                        <div class=\"row pA2\" style=\"width: 650px\">\r\n                            ");

        ocDiv = new HtmlGenericControl("div");
        ocDiv.ID = "ocDiv";
        ocDiv.Attributes["class"] = "subscriber ocResponse";
        ocDiv.Attributes["style"] = "overflow: auto;";
        AddLiteral(ocDiv, "\r\n                                ");
        FTReportGridUC1 = (FTReportGridUC)LoadControl("~/UserControls/FTReportGridUC.ascx");
        FTReportGridUC1.EnableViewState = false;
        FTReportGridUC1.ID = "FTReportGridUC1";
        FTReportGridUC1.GridHeaderCss = "grdHead txtbd";
        FTReportGridUC1.GridRowCss = "grdRows";
        FTReportGridUC1.GridAltRowCss = "grdAltRows";
        FTReportGridUC1.GridPagerCss = "grdPager txtRt txtbd";
        FTReportGridUC1.EmptyDataText = "No records found";
        FTReportGridUC1.ColumnAlignment = "center,left,right,right,right";
        FTReportGridUC1.GridPaging = false;
        FTReportGridUC1.CustomPaging = false;
        FTReportGridUC1.Width = new Unit(550, UnitType.Pixel);
        FTReportGridUC1.EmailReport = false;
        FTReportGridUC1.CSVReport = true;
        FTReportGridUC1.PrintReport = true;
        FTReportGridUC1.ViewControls = true;
        ocDiv.Controls.Add(FTReportGridUC1);
        AddLiteral(ocDiv, "\r\n                            ");
        form.Controls.Add(ocDiv);

        AddLiteral(form, "\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                ");

        divProduct = new HtmlGenericControl("div");
        divProduct.ID = "divProduct";
        divProduct.Attributes["class"] = "row pA2";
        AddLiteral(divProduct, "\r\n                    ");
        BuildProductTable(divProduct);
        AddLiteral(divProduct, "\r\n                ");
        form.Controls.Add(divProduct);
        BuildAllocateFund(form);
        BuildWithdrawFund(form);

        AddLiteral(form, "\r\n                <div class=\"row label\">\r\n                    ");
        lblMessage = new FTWebControl.FTWebLabel();
        lblMessage.ID = "lblMessage";
        lblMessage.CssClass = "pL4 tcR";
        lblMessage.EnableViewState = false;
        form.Controls.Add(lblMessage);
        AddLiteral(form, "\r\n                </div>\r\n            </div>\r\n        </div>\r\n        ");

        CustArea11Alloc = new HtmlGenericControl("div");
        CustArea11Alloc.ID = "CustArea11Alloc";
        CustArea11Alloc.Attributes["style"] = "display: none;";
        AddLiteral(CustArea11Alloc, "\r\n        ");
        form.Controls.Add(CustArea11Alloc);

        AddLiteral(form, "\r\n        ");

        CustArea12Withdrawal = new HtmlGenericControl("div");
        CustArea12Withdrawal.ID = "CustArea12Withdrawal";
        CustArea12Withdrawal.Attributes["style"] = "display: none;";
        AddLiteral(CustArea12Withdrawal, "\r\n        ");
        form.Controls.Add(CustArea12Withdrawal);

        AddLiteral(form, "\r\n    </div>\r\n    </div>\r\n    ");
    }

    private void BuildProductTable(Control parent)
    {
        tblProduct = new HtmlTable();
        tblProduct.ID = "tblProduct";
        tblProduct.CellPadding = 0;
        tblProduct.CellSpacing = 0;
        tblProduct.Border = 0;

        // Balances grid with the action buttons
        HtmlTableRow rowBalance = new HtmlTableRow();
        HtmlTableCell cellBalance = new HtmlTableCell("td");
        cellBalance.Align = "left";
        cellBalance.Attributes["style"] = "padding-left: 10px";
        AddLiteral(cellBalance, "\r\n<table style=\"width: 400px\" cellpadding=\"1\" cellspacing=\"1\" border=\"0\">\r\n<tr>\r\n<td style=\"height: 8px\" colspan=\"2\">\r\n</td>\r\n</tr>\r\n<tr valign=\"top\">\r\n<td>\r\n");

        gvProductBalance = new GridView();
        gvProductBalance.ID = "gvProductBalance";
        gvProductBalance.Width = new Unit(320, UnitType.Pixel);
        gvProductBalance.AutoGenerateColumns = false;
        gvProductBalance.EmptyDataText = "No records found";
        gvProductBalance.AllowPaging = false;
        gvProductBalance.AllowSorting = false;
        gvProductBalance.CellPadding = 0;
        gvProductBalance.CellSpacing = 0;
        gvProductBalance.BorderWidth = new Unit(1, UnitType.Pixel);
        gvProductBalance.BorderStyle = BorderStyle.Solid;
        gvProductBalance.BorderColor = Color.Gray;
        gvProductBalance.RowStyle.CssClass = "grdRows stTxt";
        gvProductBalance.AlternatingRowStyle.CssClass = "grdAltRows stTxt";
        gvProductBalance.PagerStyle.CssClass = "grdPager txtLt txtbd";
        gvProductBalance.EmptyDataRowStyle.CssClass = "grdEmpty";
        gvProductBalance.HeaderStyle.CssClass = "grdHead txtbd stTxt";

        BoundField colProductName = new BoundField();
        colProductName.DataField = "sProductName";
        colProductName.HeaderText = "\u00A0Product Name";
        colProductName.HeaderStyle.Height = new Unit(12, UnitType.Pixel);
        colProductName.HeaderStyle.Width = new Unit(150, UnitType.Pixel);
        colProductName.ItemStyle.Height = new Unit(15, UnitType.Pixel);
        gvProductBalance.Columns.Add(colProductName);

        BoundField colAmount = new BoundField();
        colAmount.DataField = "nAmount";
        colAmount.HeaderText = "Available Balance (Rs.)\u00A0";
        colAmount.HeaderStyle.HorizontalAlign = HorizontalAlign.Right;
        colAmount.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        gvProductBalance.Columns.Add(colAmount);

        gvProductBalance.RowDataBound += new GridViewRowEventHandler(gvProductBalance_RowDataBound);
        cellBalance.Controls.Add(gvProductBalance);

        AddLiteral(cellBalance, "\r\n</td>\r\n<td align=\"left\" style=\"padding-left: 15px\" valign=\"middle\">\r\n");

        btnAllocateFunds = new FTWebControl.FTWebButton();
        btnAllocateFunds.ID = "btnAllocateFunds";
        btnAllocateFunds.Text = "Allocate Funds";
        btnAllocateFunds.CssClass = "btn pB4";
        btnAllocateFunds.Width = new Unit(110, UnitType.Pixel);
        btnAllocateFunds.OnClientClick = "javascript:return AllocateFunds();";
        btnAllocateFunds.Click += new EventHandler(btnAllocateFunds_Click);
        cellBalance.Controls.Add(btnAllocateFunds);

        AddLiteral(cellBalance, "\r\n<br />\r\n");

        btnWithdrawFunds = new FTWebControl.FTWebButton();
        btnWithdrawFunds.ID = "btnWithdrawFunds";
        btnWithdrawFunds.Text = "Withdraw Funds";
        btnWithdrawFunds.CssClass = "btn";
        btnWithdrawFunds.Width = new Unit(110, UnitType.Pixel);
        btnWithdrawFunds.OnClientClick = "javascript:return WithdrawFunds();";
        cellBalance.Controls.Add(btnWithdrawFunds);

        AddLiteral(cellBalance, "\r\n</td>\r\n<td align=\"left\" style=\"padding-left: 15px\" valign=\"middle\">\r\n");

        btnRefresh = new FTWebControl.FTWebButton();
        btnRefresh.ID = "btnRefresh";
        btnRefresh.Text = "Refresh";
        btnRefresh.Width = new Unit(70, UnitType.Pixel);
        btnRefresh.CssClass = "btn";
        btnRefresh.Click += new EventHandler(btnRefresh_Click);
        cellBalance.Controls.Add(btnRefresh);

        AddLiteral(cellBalance, "\r\n<br />\r\n</td>\r\n</tr>\r\n</table>\r\n");
        rowBalance.Cells.Add(cellBalance);
        tblProduct.Rows.Add(rowBalance);

        // Spacer row
        HtmlTableRow rowSpacer = new HtmlTableRow();
        HtmlTableCell cellSpacer = new HtmlTableCell("td");
        cellSpacer.Attributes["style"] = "height: 8px";
        cellSpacer.ColSpan = 2;
        AddLiteral(cellSpacer, "\r\n");
        rowSpacer.Cells.Add(cellSpacer);
        tblProduct.Rows.Add(rowSpacer);

        parent.Controls.Add(tblProduct);
    }

    private void BuildAllocateFund(Control parent)
    {
        dvAllocateFund = new HtmlGenericControl("div");
        dvAllocateFund.ID = "dvAllocateFund";
        dvAllocateFund.Attributes["class"] = "row pA2 bdr";
        dvAllocateFund.Attributes["style"] = "display: none;";
        AddLiteral(dvAllocateFund, "\r\n");

        udpAllocFund = new UpdatePanel();
        udpAllocFund.ContentTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildAllocFundContent));
        udpAllocFund.ID = "udpAllocFund";
        dvAllocateFund.Controls.Add(udpAllocFund);

        AddLiteral(dvAllocateFund, "\r\n<table border=\"0\" class=\"row txtLf\">\r\n<tr>\r\n<td style=\"width: 95px\">\r\n");

        FTWebLiteral4 = new FTWebControl.FTWebLiteral();
        FTWebLiteral4.ID = "FTWebLiteral4";
        FTWebLiteral4.Text = "Amount (Rs.)";
        dvAllocateFund.Controls.Add(FTWebLiteral4);

        AddLiteral(dvAllocateFund, "\r\n</td>\r\n<td align=\"left\" colspan=\"4\" style=\"width: 180px\">\r\n");

        txtAllocAmount = new TextBox();
        txtAllocAmount.ID = "txtAllocAmount";
        txtAllocAmount.MaxLength = 12;
        txtAllocAmount.CssClass = "txtboxSizeNormal";
        dvAllocateFund.Controls.Add(txtAllocAmount);

        AddLiteral(dvAllocateFund, "\r\n</td>\r\n</tr>\r\n<tr>\r\n<td align=\"left\">\r\n");

        btnSubmitAllocateFund = new FTWebControl.FTWebButton();
        btnSubmitAllocateFund.ID = "btnSubmitAllocateFund";
        btnSubmitAllocateFund.Text = "Submit";
        btnSubmitAllocateFund.CssClass = "btn";
        btnSubmitAllocateFund.OnClientClick = "javascript:return AllocationSubmit();";
        btnSubmitAllocateFund.Click += new EventHandler(btnSubmitAllocateFund_Click);
        dvAllocateFund.Controls.Add(btnSubmitAllocateFund);

        AddLiteral(dvAllocateFund, "\r\n</td>\r\n<td align=\"left\" colspan=\"2\">\r\n");

        btnClearAllocateFund = new FTWebControl.FTWebButton();
        btnClearAllocateFund.ID = "btnClearAllocateFund";
        btnClearAllocateFund.CssClass = "btn";
        btnClearAllocateFund.Text = "Clear";
        btnClearAllocateFund.OnClientClick = "javascript:return ClearAllocateFunds();";
        dvAllocateFund.Controls.Add(btnClearAllocateFund);

        AddLiteral(dvAllocateFund, "&nbsp;\r\n</td>\r\n</tr>\r\n</table>\r\n");
        parent.Controls.Add(dvAllocateFund);
    }

    private void BuildAllocFundContent(Control container)
    {
        AddLiteral(container, "\r\n<table border=\"0\" class=\"txtLf\">\r\n<tr>\r\n<td align=\"left\" style=\"width: 95px\">\r\n");

        lblAMC = new FTWebControl.FTWebLiteral();
        lblAMC.ID = "lblAMC";
        lblAMC.Text = "Move From";
        container.Controls.Add(lblAMC);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\" style=\"width: 180px\">\r\n");

        ddlMoveFrom = new DropDownList();
        ddlMoveFrom.ID = "ddlMoveFrom";
        ddlMoveFrom.CssClass = "dropdownSize";
        ddlMoveFrom.AutoPostBack = true;
        ddlMoveFrom.SelectedIndexChanged += new EventHandler(ddlMoveFrom_SelectedIndexChanged);
        container.Controls.Add(ddlMoveFrom);

        AddLiteral(container, "\r\n</td>\r\n<td>\r\n");

        FTWebLiteral1 = new FTWebControl.FTWebLiteral();
        FTWebLiteral1.ID = "FTWebLiteral1";
        FTWebLiteral1.Text = "Balance (Rs.)";
        container.Controls.Add(FTWebLiteral1);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\">\r\n");

        lblFromBalance = new FTWebControl.FTWebLabel();
        lblFromBalance.ID = "lblFromBalance";
        lblFromBalance.Attributes["Style"] = "text-align: right";
        lblFromBalance.Width = new Unit(100, UnitType.Pixel);
        lblFromBalance.Text = "0.00";
        container.Controls.Add(lblFromBalance);

        AddLiteral(container, "\r\n</td>\r\n</tr>\r\n<tr>\r\n<td>\r\n");

        FTWebLiteral2 = new FTWebControl.FTWebLiteral();
        FTWebLiteral2.ID = "FTWebLiteral2";
        FTWebLiteral2.Text = "Move To";
        container.Controls.Add(FTWebLiteral2);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\">\r\n");

        ddlMoveTo = new DropDownList();
        ddlMoveTo.ID = "ddlMoveTo";
        ddlMoveTo.CssClass = "dropdownSize";
        ddlMoveTo.AutoPostBack = true;
        ddlMoveTo.SelectedIndexChanged += new EventHandler(ddlMoveTo_SelectedIndexChanged);
        container.Controls.Add(ddlMoveTo);

        AddLiteral(container, "\r\n</td>\r\n<td>\r\n");

        FTWebLiteral3 = new FTWebControl.FTWebLiteral();
        FTWebLiteral3.ID = "FTWebLiteral3";
        FTWebLiteral3.Text = "Balance (Rs.)";
        container.Controls.Add(FTWebLiteral3);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\">\r\n");

        lblToBalance = new Label();
        lblToBalance.ID = "lblToBalance";
        lblToBalance.Attributes["Style"] = "text-align: right";
        lblToBalance.Width = new Unit(100, UnitType.Pixel);
        lblToBalance.Text = "0.00";
        container.Controls.Add(lblToBalance);

        AddLiteral(container, "\r\n</td>\r\n</tr>\r\n</table>\r\n");
    }

    private void BuildWithdrawFund(Control parent)
    {
        dvWithdrawFund = new HtmlGenericControl("div");
        dvWithdrawFund.ID = "dvWithdrawFund";
        dvWithdrawFund.Attributes["class"] = "row pA2 bdr";
        dvWithdrawFund.Attributes["style"] = "display: none;";
        AddLiteral(dvWithdrawFund, "\r\n");

        udpWithdrawFunds = new UpdatePanel();
        udpWithdrawFunds.ContentTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildWithdrawFundsContent));
        udpWithdrawFunds.ID = "udpWithdrawFunds";
        dvWithdrawFund.Controls.Add(udpWithdrawFunds);

        AddLiteral(dvWithdrawFund, "\r\n<table border=\"0\" class=\"row txtLf\">\r\n<tr>\r\n<td align=\"left\">\r\n");

        btnWDSubmit = new FTWebControl.FTWebButton();
        btnWDSubmit.ID = "btnWDSubmit";
        btnWDSubmit.Text = "Submit";
        btnWDSubmit.OnClientClick = "javascript:return WithdrawSubmit();";
        btnWDSubmit.CssClass = "btn";
        btnWDSubmit.Click += new EventHandler(btnWDSubmit_Click);
        dvWithdrawFund.Controls.Add(btnWDSubmit);

        AddLiteral(dvWithdrawFund, "\r\n</td>\r\n<td align=\"left\" colspan=\"4\">\r\n");

        btnWDClear = new FTWebControl.FTWebButton();
        btnWDClear.ID = "btnWDClear";
        btnWDClear.Text = "Clear";
        btnWDClear.CssClass = "btn";
        btnWDClear.OnClientClick = "javascript:return ClearWithdrawFunds();";
        btnWDClear.Click += new EventHandler(btnWDClear_Click);
        dvWithdrawFund.Controls.Add(btnWDClear);

        AddLiteral(dvWithdrawFund, "&nbsp;\r\n</td>\r\n</tr>\r\n</table>\r\n");
        parent.Controls.Add(dvWithdrawFund);
    }

    private void BuildWithdrawFundsContent(Control container)
    {
        AddLiteral(container, "\r\n<table style=\"width: 450px;\" cellpadding=\"2\" cellspacing=\"2\" border=\"0\">\r\n<tr>\r\n<td>\r\n");

        FTWebLiteral5 = new FTWebControl.FTWebLiteral();
        FTWebLiteral5.ID = "FTWebLiteral5";
        FTWebLiteral5.Text = "Withdraw From";
        container.Controls.Add(FTWebLiteral5);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\" style=\"width: 150px\">\r\n");

        ddlWDFrom = new DropDownList();
        ddlWDFrom.ID = "ddlWDFrom";
        ddlWDFrom.CssClass = "dropdownSize";
        ddlWDFrom.AutoPostBack = true;
        ddlWDFrom.SelectedIndexChanged += new EventHandler(ddlWDFrom_SelectedIndexChanged);
        container.Controls.Add(ddlWDFrom);

        AddLiteral(container, "\r\n</td>\r\n<td>\r\n");

        FTWebLiteral6 = new FTWebControl.FTWebLiteral();
        FTWebLiteral6.ID = "FTWebLiteral6";
        FTWebLiteral6.Text = "Balance (Rs.)";
        container.Controls.Add(FTWebLiteral6);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\">\r\n");

        lblWDBalance = new Label();
        lblWDBalance.ID = "lblWDBalance";
        lblWDBalance.Attributes["Style"] = "text-align: right";
        lblWDBalance.Width = new Unit(100, UnitType.Pixel);
        lblWDBalance.Text = "0.00";
        container.Controls.Add(lblWDBalance);

        AddLiteral(container, "\r\n</td>\r\n</tr>\r\n<tr>\r\n<td>\r\n");

        FTWebLiteral7 = new FTWebControl.FTWebLiteral();
        FTWebLiteral7.ID = "FTWebLiteral7";
        FTWebLiteral7.Text = "Amount (Rs.)";
        container.Controls.Add(FTWebLiteral7);

        AddLiteral(container, "\r\n</td>\r\n<td align=\"left\" colspan=\"3\">\r\n");

        txtWDAmount = new TextBox();
        txtWDAmount.ID = "txtWDAmount";
        txtWDAmount.MaxLength = 12;
        txtWDAmount.CssClass = "txtboxSizeNormal txtuc";
        container.Controls.Add(txtWDAmount);

        AddLiteral(container, "\r\n</td>\r\n</tr>\r\n</table>\r\n");
    }

    private static HtmlInputHidden AddHidden(Control parent, string id, string value)
    {
        HtmlInputHidden hidden = new HtmlInputHidden();
        hidden.ID = id;
        if (value != null)
        {
            hidden.Value = value;
        }
        parent.Controls.Add(hidden);
        AddLiteral(parent, "\r\n    ");
        return hidden;
    }

    private static void AddLiteral(Control parent, string text)
    {
        parent.Controls.Add(new LiteralControl(text));
    }
}
