// Client script of FundsView.aspx: the buttons' OnClientClick handlers (true lets the post go) and the redirect.
function RedirectToUrl(url) {
    window.location.href = url;
}

function ShowFundPanel(sShowId, sHideId) {
    document.getElementById(sShowId).style.display = 'block';
    document.getElementById(sHideId).style.display = 'none';
}

function IsAmountAboveZero(sTextBoxId) {
    if (Number(document.getElementById(sTextBoxId).value) > 0)
        return true;
    alert('Please enter an amount above 0.');
    return false;
}

function AllocateFunds() {
    ShowFundPanel('dvAllocateFund', 'dvWithdrawFund');
    return document.getElementById('ddlMoveFrom').value != '0';
}

function WithdrawFunds() {
    ShowFundPanel('dvWithdrawFund', 'dvAllocateFund');
    return false;
}

function AllocationSubmit() {
    return IsAmountAboveZero('txtAllocAmount');
}

function ClearAllocateFunds() {
    document.getElementById('txtAllocAmount').value = '';
    return false;
}

function WithdrawSubmit() {
    if (document.getElementById('ddlWDFrom').value == '0') {
        alert('Please select Withdraw From Product');
        return false;
    }
    return IsAmountAboveZero('txtWDAmount');
}

function ClearWithdrawFunds() {
    document.getElementById('txtWDAmount').value = '';
    return true;
}
