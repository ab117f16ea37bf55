<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<script runat="server">
	/// <summary>
	/// Hands the chosen row to the popup applet.
	/// </summary>
	protected void OnRowSelected(object p_objSender, EventArgs p_objArgs)
	{
		ShowResult(((Welririx.Billing.GridPopupApplet)Applet).OnRowSelect(gvRows.SelectedIndex));
	}
</script>
<html>
<head runat="server"><title></title></head>
<body>
	<form id="form1" runat="server">
		<asp:GridView ID="gvRows" runat="server" OnSelectedIndexChanged="OnRowSelected">
			<Columns><asp:TemplateField><ItemTemplate><asp:Button runat="server" CommandName="Select" Text="Choose" /></ItemTemplate></asp:TemplateField></Columns>
		</asp:GridView>
		<wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancelClick" />
	</form>
</body>
</html>
