/*
 * Shows a client's per-product balances and handles two requests: moving funds from one product to
 * another, and withdrawing from a product. On the first request, Page_Load puts session
 * identifiers into hidden inputs and fills the "move from" and "withdraw from" lists. Picking a
 * source product calls remote operations through ServiceCommon.Run, each with a Hashtable of named
 * parameters, and then fills the destination list, the balance labels and the balance grid. Every
 * result Hashtable is checked for an "Exception" key first; if it is there, the handler writes the
 * error to lblMessage and stops. The submit handlers send the request, turn the returned
 * iRetStatus into a message, and then reload the source view while keeping that message.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ServiceModel.Configuration;
using System.ServiceModel.Security;
using FT.BFSecurity;
using System.ServiceModel.Description;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using FT.PaymentGateway;


public partial class PG_FundsView : BasePage
{

    #region Page load event

    protected void Page_Load(object sender, EventArgs e)
    {
        // Lists are loaded only on the first request; on postbacks the dropdowns keep their items
        // through the control tree's own state.
        if (!Page.IsPostBack)
        {
            if (this.IsSessionValid)
            {
                string ip = Request.UserHostAddress;
                if (ip.Equals("::1"))
                {
                    ip = "127.0.0.1"; // some IPV6 addresses dont work, hence
                }
                // These hidden inputs are rendered into the form, so the client identifiers go out
                // with the page and come back on every postback.
                hdManagerIP.Value = ip;
                hdDealerCode.Value = DealerCode;
                hdGroupId.Value = GrpId;
                hdGroupCode.Value = GrpCode;
                hdClientId.Value = ClientId;

                // Order matters: after the AMC load, ddlMoveFrom's selected item is the "Select"
                // placeholder, so "0" is passed as the AMC code. LoadProductsInDropDownList then
                // rebinds both lists with products. If that service call fails, the AMC lists stay
                // on screen.
                LoadAMCInDropDownList();
                LoadProductsInDropDownList(ddlMoveFrom.SelectedItem.Value);

                FTReportGridUC1.FileName = "Funds";
            }
            else
            {
                this.IsInValidSession = true;
                // The login URL carries the resource message for key "2" as its Msg query value.
                string strRedirectUrl = "../common/Login.aspx?Msg=" + FT.GenericBL.ResourceManager.GetErrorMessageInCulture("2");
                // The redirect is done by client script through the RedirectToUrl function,
                // registered against the allocation update panel.
                ScriptManager.RegisterStartupScript(udpAllocFund, udpAllocFund.GetType(), "Close", "javascript:RedirectToUrl('" + strRedirectUrl + "');", true);
            }
        }
    }

    #endregion
    #region Load AMC in DD List

    private void LoadAMCInDropDownList()
    {

        // NOLOCK reads AMCMaster without taking shared locks, so rows from uncommitted
        // transactions can appear.
        string query = "SELECT sAmcCode, sAmcName FROM AMCMaster(NOLOCK)";

        // Only the first result set is used; one DataTable feeds both dropdowns.
        DataTable dtAMC = Database.ExecuteDataSet(CommandType.Text, query).Tables[0];

        ddlMoveFrom.DataSource = dtAMC;
        ddlMoveFrom.DataValueField = "sAmcCode";
        ddlMoveFrom.DataTextField = "sAmcName";
        ddlMoveFrom.DataBind();
        // The "Select" item with value "0" goes in after DataBind, because binding clears the
        // existing items. ValidateBeforeProceed treats "0" as no selection.
        ddlMoveFrom.Items.Insert(0, new ListItem("Select", "0"));

        ddlWDFrom.DataSource = dtAMC;
        ddlWDFrom.DataValueField = "sAmcCode";
        ddlWDFrom.DataTextField = "sAmcName";
        ddlWDFrom.DataBind();
        ddlWDFrom.Items.Insert(0, new ListItem("Select", "0"));
    }

    #endregion
    #region Load Products in DD List
    #region Method

    /// <summary>
    /// Only spMode "F" binds the results. Any other mode still calls the service but leaves both
    /// lists unchanged.
    /// </summary>
    private void LoadProductsInDropDownList(string sAMCCode, string spMode = "F")
    {
        DataTable dtProducts = new DataTable();
        Hashtable htClientDetails = new Hashtable();

        Hashtable ht = new Hashtable();

        htClientDetails.Add("DealerCode", DealerCode);
        htClientDetails.Add("GroupCode", GrpCode);
        htClientDetails.Add("ClientID", ClientId);
        htClientDetails.Add("AMCCode", sAMCCode);
        htClientDetails.Add("ConnectionString", ConnectionString);
        // The log header is group code and client id joined by "~"; for example, "G1" and "C9"
        // give "G1~C9". Every service call on this page sends the same form.
        htClientDetails.Add("logHeader", GrpCode + "~" + ClientId);

        ht = ServiceCommon.Run("ClientFundTransfer.GetClientsProduct", htClientDetails);
        if(ht.Contains("Exception"))
        {
            lblMessage.Text = $"An error occurred while processing your request. Please try again. Error: {ht["Exception"]}";
            // On failure both lists keep whatever items they had before this call.
            return;
        }
        dtProducts = (DataTable)ht["client"];

        if (spMode == "F")
        {
            ddlMoveFrom.DataSource = dtProducts;
            // ClientsWiseProduct becomes the item value, which later handlers send as ProductCode;
            // sAMCScheme is the visible text.
            ddlMoveFrom.DataValueField = "ClientsWiseProduct";
            ddlMoveFrom.DataTextField = "sAMCScheme";
            ddlMoveFrom.DataBind();
            // The placeholder is added again, so product positions in the list start at index 1.
            ddlMoveFrom.Items.Insert(0, new ListItem("Select", "0"));

            ddlWDFrom.DataSource = dtProducts;
            ddlWDFrom.DataValueField = "ClientsWiseProduct";
            ddlWDFrom.DataTextField = "sAMCScheme";
            ddlWDFrom.DataBind();
            ddlWDFrom.Items.Insert(0, new ListItem("Select", "0"));


        }
    }

    #endregion
    #endregion
    #region AJAX events (AJAX update)

    protected void btnRefresh_Click(object source, EventArgs e)
    {
        // When both allocation lists hold items, the allocation view is refreshed; otherwise the
        // withdrawal view is. On a page where ddlMoveTo was never filled, the refresh therefore
        // takes the withdrawal path.
        if (ddlMoveFrom.Items.Count >= 1 && ddlMoveTo.Items.Count >= 1)
        { ddlMoveFrom_SelectedIndexChanged(source, e); }
        else
        { ddlWDFrom_SelectedIndexChanged(source, e); }
    }

    protected void ddlMoveFrom_SelectedIndexChanged(object source, EventArgs e)
    {
        // The submit handlers also call this with null arguments to redraw the page after a
        // request.
        LoadDestinationProducts();
    }

    private void LoadDestinationProducts()
    {
        Hashtable htIn = new Hashtable();
        Hashtable htOut = new Hashtable();
        PG_FundsViewBL Logic = new PG_FundsViewBL();
        htIn.Add("ConnectionString", ConnectionString);
        htIn.Add("DealerCode", DealerCode);
        htIn.Add("GroupCode", GrpCode);
        htIn.Add("ClientID", ClientId);
        // The source product is the current "move from" value; while the placeholder is selected,
        // this is "0".
        htIn.Add("ProductCode", ddlMoveFrom.SelectedItem.Value);
        htIn.Add("logHeader", GrpCode + "~" + ClientId);

        htOut = ServiceCommon.Run("ClientFundTransfer.GetMovetoProducts", htIn);
        if (htOut.Contains("Exception"))
        {
            lblMessage.Text = $"An error occurred while processing your request. Please try again. Error: {htOut["Exception"]}";
            return;
        }
        DataTable dtDestProduct = (DataTable)htOut["table"];

        ddlMoveTo.DataSource = dtDestProduct;
        ddlMoveTo.DataValueField = "AmcProductCode";
        ddlMoveTo.DataTextField = "sAMCScheme";
        // No placeholder is added to ddlMoveTo, so index 0 is already a destination product.
        ddlMoveTo.DataBind();


        // The source position is converted to a grid row index by removing the placeholder slot.
        // For example, SelectedIndex 3 gives 2; a list with one item or fewer gives 0.
        int iFromProdIndex = ddlMoveFrom.Items.Count > 1 ? ddlMoveFrom.SelectedIndex - 1 : 0;
        hdIndex.Value = iFromProdIndex.ToString();


        hdProduct.Value = ddlMoveFrom.SelectedItem.Text;


        // This amount comes from the wallet database and is taken off the product balance for the
        // displayed figure only.
        decimal nFromBalanceToLiquidWithdraw = Logic.GetLiquidWithdrawalbalance(ddlMoveFrom.SelectedItem.Value, ClientId, Periodicity, CommonModule.GenericBL.ConnectionStatic.WalletConnectionString);

        Hashtable htin = new Hashtable();
        htin.Add("ConnectionString", ConnectionString);
        htin.Add("ClientID", ClientId);
        htin.Add("ProductCode", ddlMoveFrom.SelectedItem.Value);
        htin.Add("sPeriodicity", Periodicity);
        htin.Add("logHeader", GrpCode + "~" + ClientId);

        Hashtable htbalResult = ServiceCommon.Run("ClientFundTransfer.GetClientAmcProdBalance", htin);
        decimal nBalance = 0;
        if (htbalResult.Contains("Exception"))
        {
            lblMessage.Text = $"An error occurred while processing your request. Please try again. Error: {htbalResult["Exception"]}";
            return;
        }
        // The unboxing cast succeeds only if the service stored a boxed decimal under "nBalance".
        nBalance = (decimal)htbalResult["nBalance"];

        // The hidden field keeps the gross balance; the label below shows the balance less the
        // liquid-withdrawal amount.
        hdbalance.Value = nBalance.ToString();

        // For example, a balance of 10000 and a liquid withdrawal of 2500 display as "7,500.00";
        // the separator follows the current culture.
        lblFromBalance.Text = (nBalance - nFromBalanceToLiquidWithdraw).ToString("N2");


        // More than one destination item shows both action areas. A single item or none hides the
        // product area and shows the not-configured message.
        if (ddlMoveTo.Items.Count > 1)
        {
            CustArea11Alloc.Style.Add("display", "block");
            CustArea12Withdrawal.Style.Add("display", "block");
            lblMessage.Text = "";
        }
        else
        {
            divProduct.Style.Add("display", "none");
            lblMessage.Text = "Unit Allocation is not configured for this Product.";
        }

        if (ddlMoveTo.Items.Count > 1)
        {
            hdProduct.Value = ddlMoveFrom.SelectedItem.Text;
            // Setting SelectedIndex does not raise SelectedIndexChanged, so the handler is called
            // directly to fill lblToBalance for the second destination item.
            ddlMoveTo.SelectedIndex = 1;
            ddlMoveTo_SelectedIndexChanged(null, null);

            Hashtable htInput = new Hashtable();
            htInput.Add("DealerCode", DealerCode);
            htInput.Add("GroupCode", GrpCode);
            htInput.Add("ClientId", ClientId);
            htInput.Add("Periodicity", Periodicity);
            htInput.Add("ConnectionString", ConnectionString);
            htInput.Add("logHeader", GrpCode + "~" + ClientId);

            // One call returns the balances for all of the client's products, packed into a single
            // delimited string.
            Hashtable htOutput = ServiceCommon.Run("ClientFundTransfer.GetClientProductBalanceandCommission", htInput);
            if (htOutput.Contains("Exception"))
            {
                lblMessage.Text = $"An error occurred while processing your request. Please try again. Error: {htOutput["Exception"]}";
                return;
            }
            // strData holds four "~"-separated sections, each a "|"-separated list that ends with
            // "|". For example, "P1|P2|~100|250|~a|b|~c|d|".
            string strData = htOutput["strData"].ToString();
            string[] arrLists = strData.Split('~');

            string[] arrProd = arrLists[0].Split('|');
            string[] arrBal = arrLists[1].Split('|');
            string[] arrCom = arrLists[2].Split('|');
            string[] arrWDAmt = arrLists[3].Split('|');


            // The grid source is built from the product names and their balances.
            GetGridData(arrProd, arrBal, arrCom, arrWDAmt);

            // Binding raises gvProductBalance_RowDataBound for each row, and that handler
            // highlights the source product.
            gvProductBalance.DataBind();
        }
    }
    #endregion

    ///<summary>
    ///        Method Name:            GetGridData
    ///        Method Description:     To get the data to bind to grid
    /// </summary>


    private void GetGridData(string[] arrProd, string[] arrBal, string[] arrCom, string[] arrWDAmt)
    {

        // Both columns are created without a type, so they hold strings, and the amounts are shown
        // as received.
        DataTable dtbl = new DataTable();


        DataColumn dtcol = new DataColumn("nAmount");
        dtbl.Columns.Add(dtcol);

        dtcol = new DataColumn("sProductName");
        dtbl.Columns.Add(dtcol);

        DataRow dtrow;

        // The loop stops one short of the end to skip the empty entry after the trailing "|". For
        // example, "P1|P2|" splits into three parts and yields two rows.
        for (int i = 0; i < arrProd.Length - 1; i++)
        {
            dtrow = dtbl.NewRow();

            dtrow["nAmount"] = arrBal[i];
            dtrow["sProductName"] = arrProd[i];

            dtbl.Rows.Add(dtrow);
        }
        // Only the source is set here; the caller binds the grid.
        gvProductBalance.DataSource = dtbl;
    }

    /// <summary>
    /// RowDatabound event for the gridview
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvProductBalance_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and empty-data rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int iMoveFromProdIndex = ddlMoveFrom.Items.Count > 1 ? ddlMoveFrom.SelectedIndex - 1 : 0;
            int iDataRowIndex = e.Row.RowIndex;

            if (iMoveFromProdIndex == iDataRowIndex)
            {
                e.Row.CssClass = "tcH";
            }
        }
    }

    /// <summary>
    ///     Event Name: btnAllocateFunds_Click
    ///     Event Description: Handles the event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAllocateFunds_Click(object sender, EventArgs e)
    {
        // The product area and both custom areas are hidden, and the allocation panel is shown.
        divProduct.Style.Add("display", "none");
        CustArea11Alloc.Style.Add("display", "none");
        CustArea12Withdrawal.Style.Add("display", "none");
        dvAllocateFund.Style.Add("display", "block");
        divProduct.Style.Add("display", "none");
         // Prepare parameters for ServiceCommon.Run
        Hashtable htParams = new Hashtable();
        // The indexer replaces an existing key; Add throws if the key is already present.
        htParams["ConnectionString"] = ConnectionString;
        htParams["logHeader"] = $"{GrpCode}~{ClientId}";
        htParams.Add("DealerCode", DealerCode);
        htParams.Add("GroupCode", GrpCode);
        htParams.Add("ClientID", ClientId);
        htParams.Add("CurrentFromProduct", ddlMoveFrom.SelectedItem.Value);
        htParams.Add("CurrentToProduct", ddlMoveTo.SelectedItem.Value);
        htParams.Add("ProductName", ddlMoveFrom.SelectedItem.Text);

        // This uses the same operation as CallFundTranserHandler but sends no amount, flag or
        // periodicity, only the selected source and destination.
        Hashtable htResult = ServiceCommon.Run("ClientFundTransfer.ProcessFundTransferRequest", htParams);

        if (htResult.Contains("Exception"))
        {
            lblMessage.Text = $"Something went wrong. {htResult["Exception"]}";
            return;
        }

        // iRetStatus must be a boxed int, or this cast throws InvalidCastException.
        int errCode = (int)htResult["iRetStatus"];
        // Only 0 and the listed negative codes produce a message and a refresh. Any other status
        // returns at once, leaving the allocation panel visible.
        switch (errCode)
        {
            case 0:
                lblMessage.Text = "Invalid URL";
                break;
            case -1:
                lblMessage.Text = "The Fund Transfer Service is not configured for the Product Category. Please contact customer care.";
                break;
            case -2:
                lblMessage.Text = "Computation Period Definition does not exist";
                break;
            case -3:
                lblMessage.Text = "Fund Transfer can be allowed only for Bank Effective period";
                break;
            case -4:
                lblMessage.Text = "Fund Transfer can be allowed only two times in a computation period";
                break;
            case -5:
                lblMessage.Text = "The Fund Transfer Flag or Allocation Flag is not Configured for this product. Please contact customer care.";
                break;
            case -6:
                lblMessage.Text = "Please configure the Trading Session.";
                break;
            case -7:
                lblMessage.Text = "Fund Allocation cannot be allowed only after previous day's EOD.";
                break;
            case -8:
                lblMessage.Text = "Invalid Amount";
                break;
            case -9:
                // The minimum shown comes from the "nMinWithdrawAmt" key of the result.
                lblMessage.Text = "Minimum amount should be Rs " + htResult["nMinWithdrawAmt"].ToString();
                break;
            default:
                return;
        }

        // The message is saved because the refresh below overwrites lblMessage; it is restored
        // only if non-empty.
        string sMessage = lblMessage.Text;
        ddlMoveFrom_SelectedIndexChanged(null, null);
        if (sMessage != "") lblMessage.Text = sMessage;
    }

    /// <summary>
    ///     Event Name: btnWDSubmit_Click
    ///     Event Description: Handles the event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnWDSubmit_Click(object sender, EventArgs e)
    {
        divProduct.Style.Add("display", "none");
        CustArea11Alloc.Style.Add("display", "none");
        CustArea12Withdrawal.Style.Add("display", "none");
        dvWithdrawFund.Style.Add("display", "block");
        divProduct.Style.Add("display", "none");

        // Periodicity is mapped without regard to case: "d" becomes 1, "m" becomes 2, "q" becomes
        // 3, and anything else 0. ToLower requires Periodicity to be non-null.
        int iPeriodicity = 0;
        if (Periodicity.ToLower() == "d")
        {
            iPeriodicity = 1;
        }
        else if (Periodicity.ToLower() == "m")
        {
            iPeriodicity = 2;
        }
        else if (Periodicity.ToLower() == "q")
        {
            iPeriodicity = 3;
        }
        // Prepare parameters for ServiceCommon.Run
        Hashtable htParams = new Hashtable();
        htParams["ConnectionString"] = ConnectionString;
        htParams["logHeader"] = $"{GrpCode}~{ClientId}";
        htParams.Add("DealerCode", DealerCode);
        htParams.Add("GroupCode", GrpCode);
        htParams.Add("ClientID", ClientId);
        htParams.Add("CurrentFromProduct", ddlWDFrom.SelectedItem.Value);
        htParams.Add("ProductName", ddlWDFrom.SelectedItem.Text);
        // The amount is sent as the raw text box string; it is not parsed on the server here.
        htParams.Add("Amount", txtWDAmount.Text);
        htParams.Add("Periodicity", iPeriodicity);

        Hashtable htResult = ServiceCommon.Run("ClientFundTransfer.ProcessClientWithdrawRequest", htParams);

        if (htResult.Contains("Exception"))
        {
            lblMessage.Text = $"Something went wrong. {htResult["Exception"]}";
            return;
        }

        int errCode = (int)htResult["iRetStatus"];
        // These codes differ from the allocation mapping: -7 means the amount exceeds the eligible
        // amount, -10 means an invalid amount, and -8 falls to the default.
        switch (errCode)
        {
            case 0:
                lblMessage.Text = "Invalid URL";
                break;
            case -1:
                lblMessage.Text = "The Fund Transfer Service is not configured for the Product Category Please contact customer care.";
                break;
            case -2:
                lblMessage.Text = "Computation Period Definition does not exist";
                break;
            case -3:
                lblMessage.Text = "Fund Transfer can be allowed only for Bank Effective period";
                break;
            case -4:
                lblMessage.Text = "Fund Transfer can be allowed only two times in a computation period";
                break;
            case -5:
                lblMessage.Text = "The Fund Transfer Flag or Allocation Flag is not Configured for this product. Please contact customer care.";
                break;
            case -6:
                lblMessage.Text = "Please configure the Trading Session.";
                break;
            case -7:
                lblMessage.Text = "Fund Withdrawal Amount is more than eligible Amount.";
                break;
            case -9:
                lblMessage.Text = "Minimum amount should be Rs " + htResult["nMinWithdrawAmt"].ToString();
                break;
            case -10:
                lblMessage.Text = "Invalid Amount.";
                break;
            default:
                return;
        }

        string sMessage = lblMessage.Text;
        // The withdrawal view is refreshed, which also clears the amount text box, and the status
        // message is then put back.
        ddlWDFrom_SelectedIndexChanged(null, null);
        if (sMessage != "") lblMessage.Text = sMessage;
    }

    protected void btnSubmitAllocateFund_Click(object sender, EventArgs e)
    {
        // An empty amount does nothing on the server.
        if (txtAllocAmount.Text != string.Empty)
        {
            // Validate before proceed
            string msg = ValidateBeforeProceed();

            if (msg == string.Empty)
            {
                CallFundTranserHandler();
                // lblMessage has view state turned off, so it starts empty on each postback. An
                // empty value here means the request returned a status that sets no message.
                string sMessage = lblMessage.Text;
                dvAllocateFund.Style.Add("display", "none");
                dvWithdrawFund.Style.Add("display", "none");
                divProduct.Style.Add("display", "block");
                ddlMoveFrom.CssClass = "txtBoxSizeBorder";
                // With no message, the source resets to the first real product at index 1, which
                // requires at least two items in ddlMoveFrom.
                if (sMessage == "") ddlMoveFrom.SelectedIndex = 1;
                ddlMoveFrom_SelectedIndexChanged(null, null);
                if (sMessage != "") lblMessage.Text = sMessage;
            }
            else
            {
                lblMessage.Text = msg;
                CustArea11Alloc.Style.Add("display", "block");
                CustArea12Withdrawal.Style.Add("display", "block");
            }
        }
    }

    /// <summary>
    /// Only the server message is cleared here.
    /// </summary>
    protected void btnWDClear_Click(object sender, EventArgs e)
    {
        lblMessage.Text = "";
    }

    /// <summary>
    ///     Validate the data before proceeding for Fund Allocation.
    /// </summary>
    /// <returns></returns>
    private string ValidateBeforeProceed()
    {
        // The checks run in order, and the first failure returns its message.
        if (ddlMoveFrom.Items[ddlMoveFrom.SelectedIndex].Value == "0")
            return "Please select Move From Product";
        if (ddlMoveTo.Items[ddlMoveTo.SelectedIndex].Value == "0")
            return "Please select Move To Product";
        if (txtAllocAmount.Text == "")
            return "Please enter Amount";

        string searchKey = ddlMoveTo.Items[ddlMoveTo.SelectedIndex].Text;
        // The minimum is taken from the destination item's text after the last marker. For
        // example, "Scheme X MinAmount:500" splits into "Scheme X " and "500", giving 500. That
        // last part must parse as a decimal.
        string[] armin = searchKey.Split(new string[] { "MinAmount:", "MinAmnt:", "MINIMUM:" }, StringSplitOptions.RemoveEmptyEntries);
        Hashtable htin = new Hashtable();
        htin.Add("ConnectionString", ConnectionString);
        htin.Add("ClientID", ClientId);
        htin.Add("ProductCode", ddlMoveFrom.SelectedItem.Value);
        htin.Add("sPeriodicity", Periodicity);
        htin.Add("logHeader", GrpCode + "~" + ClientId);

        // This is the gross source balance, without the liquid-withdrawal deduction used for the
        // displayed figure.
        Hashtable htbalResult = ServiceCommon.Run("ClientFundTransfer.GetClientAmcProdBalance", htin);
        if (htbalResult.Contains("Exception"))
            return $"An error occurred while processing your request. Please try again. Error: {htbalResult["Exception"]}";

        decimal nBalance = (decimal)htbalResult["nBalance"];
        decimal nAmount;
        if (!decimal.TryParse(txtAllocAmount.Text, out nAmount))
            return "Invalid Amount.";

        // The balance left after the move must not fall below the minimum. For example, a balance
        // of 1000, an amount of 700 and a minimum of 500 leave 300, so the move is rejected.
        if ((nBalance - nAmount) < Convert.ToDecimal(armin[armin.Length - 1]))
            return "Minimum amount should be Rs " + armin[armin.Length - 1];

        // An empty string means every check passed.
        return string.Empty;
    }

    /// <summary>
    /// Submit Fund Transfer request
    /// </summary>
    private void CallFundTranserHandler()
    {
        // This uses the same periodicity mapping as the withdrawal request: "d" to 1, "m" to 2,
        // "q" to 3, and otherwise 0.
        int iPeriodicity = 0;
        if (Periodicity.ToLower() == "d")
        {
            iPeriodicity = 1;
        }
        else if (Periodicity.ToLower() == "m")
        {
            iPeriodicity = 2;
        }
        else if (Periodicity.ToLower() == "q")
        {
            iPeriodicity = 3;
        }

        Hashtable htParams = new Hashtable();
        htParams["ConnectionString"] = ConnectionString;
        htParams["logHeader"] = $"{GrpCode}~{ClientId}";
        htParams.Add("ClientID", ClientId);
        htParams.Add("FromProduct", ddlMoveFrom.SelectedItem.Value);
        htParams.Add("ToProduct", ddlMoveTo.SelectedItem.Value);
        // The amount is truncated, not rounded, to two decimals: 123.456 becomes 12345.6, which
        // truncates to 12345 and gives 123.45. Parsing follows the current culture.
        htParams.Add("PReturnAmount", Math.Truncate(Convert.ToDecimal(txtAllocAmount.Text) * 100) / 100);
        htParams.Add("Flag", "E");
        htParams.Add("Periodicity", iPeriodicity);        
        htParams.Add("ProductName", ddlMoveFrom.SelectedItem.Text);

        Hashtable htResult = ServiceCommon.Run("ClientFundTransfer.ProcessFundTransferRequest", htParams);

        if (htResult.Contains("Exception"))
        {
            lblMessage.Text = $"Something went wrong. {htResult["Exception"]}";
            return;
        }

        int errCode = (int)htResult["iRetStatus"];
        switch (errCode)
        {
            case 0:
                lblMessage.Text = "Invalid URL";
                break;
            case -1:
                lblMessage.Text = "The Fund Transfer Service is not configured for the Product Category.Please contact customer care.";
                break;
            case -2:
                lblMessage.Text = "Computation Period Definition does not exist";
                break;
            case -3:
                lblMessage.Text = "Fund Transfer can be allowed only for Bank Effective period";
                break;
            case -4:
                lblMessage.Text = "Fund Transfer can be allowed only two times in a computation period";
                break;
            case -5:
                lblMessage.Text = "The Fund Transfer Flag or Allocation Flag is not Configured for this product. Please contact customer care.";
                break;
            case -6:
                lblMessage.Text = "Please configure the Trading Session.";
                break;
            case -7:
                lblMessage.Text = "Fund Withdrawal Amount is more than eligible Amount.";
                break;
            case -8:
                lblMessage.Text = "Invalid Amount.";
                break;
            case -9:
                // The minimum shown here comes from the "nAmount" key.
                lblMessage.Text = "Minimum amount should be Rs " + htResult["nAmount"].ToString();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Triggered when any change upon Move To dropdownlist
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    protected void ddlMoveTo_SelectedIndexChanged(object source, EventArgs e)
    {
        // This fetches the destination product's balance; LoadDestinationProducts also calls it
        // directly with null arguments.
        Hashtable htin = new Hashtable();
        htin.Add("ConnectionString", ConnectionString);
        htin.Add("ClientID", ClientId);
        htin.Add("ProductCode", ddlMoveTo.SelectedItem.Value);
        htin.Add("sPeriodicity", Periodicity);
        htin.Add("logHeader", GrpCode + "~" + ClientId);

        Hashtable htbalResult = ServiceCommon.Run("ClientFundTransfer.GetClientAmcProdBalance", htin);

        if (htbalResult.Contains("Exception"))
        {
            lblMessage.Text = $"An error occurred while processing your request. Please try again. Error: {htbalResult["Exception"]}";
            return;
        }
        // The destination balance is shown as received, formatted to two decimals, with no
        // deduction.
        lblToBalance.Text = ((decimal)htbalResult["nBalance"]).ToString("N2");
    }

    /// <summary>
    /// Triggered when any change upon FROM AMC dropdownlist
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    protected void ddlWDFrom_SelectedIndexChanged(object source, EventArgs e)
    {
        decimal nBalance = 0;
        decimal nMonthsAllocated = 0;

        Hashtable htin = new Hashtable();
        htin.Add("ConnectionString", ConnectionString);
        htin.Add("ClientID", ClientId);
        htin.Add("ProductCode", ddlWDFrom.SelectedItem.Value);
        htin.Add("sPeriodicity", Periodicity);
        htin.Add("logHeader", GrpCode + "~" + ClientId);

        Hashtable htbalResult = ServiceCommon.Run("ClientFundTransfer.GetClientAmcProdBalance", htin);

        if (htbalResult.Contains("Exception"))
        {
            lblMessage.Text = $"An error occurred while processing your request. Please try again. Error: {htbalResult["Exception"]}";
            return;
        }
        nBalance = (decimal)htbalResult["nBalance"];

        // With nMonthsAllocated at zero, a balance of 4200.5 shows as "4,200.50".
        lblWDBalance.Text = (nBalance - nMonthsAllocated).ToString("N2");
        // The hidden fields take the withdrawal product's gross balance and name, replacing any
        // values left by the allocation view.
        hdbalance.Value = nBalance.ToString();
        hdProduct.Value = ddlWDFrom.SelectedItem.Text;
        // The amount is cleared so that a previous entry does not stay against a newly selected
        // product.
        txtWDAmount.Text = "";
    }
}
