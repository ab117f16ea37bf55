<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%-- Stands in for the customer-service screen that opens Transfer Balance. --%>
<script runat="server">
	/// <summary>
	/// Opens Transfer Balance for the account key.
	/// </summary>
	protected void OnTransferBalanceClick(object p_objSender, EventArgs p_objArgs)
	{
		ShowResult(Welririx.UI.Web.ChildVisualApplet.CallChildApplet("Welririx.Billing.TransferBalanceApplet", null, ebAccountKey.Text));
	}
</script>
<html>
<head><title>Customer Service</title></head>
<body>
	<form id="form1" runat="server">
		Account key: <asp:TextBox ID="ebAccountKey" runat="server" />
		<asp:Button ID="btnTransferBalance" runat="server" Text="Transfer Balance" OnClick="OnTransferBalanceClick" />
	</form>
</body>
</html>
