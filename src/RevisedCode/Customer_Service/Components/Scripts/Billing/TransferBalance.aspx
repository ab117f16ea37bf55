<%@ Page Language="C#" Inherits="Welririx.Billing.TransferBalance" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
	<form id="form1" runat="server">
		<wx:UserControlContainer ID="uccTransferBalance" runat="server" />
		<wx:NavigationBar ID="navBarTransferBalance" runat="server">
			<wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnSaveClick" />
			<wx:Button ID="btnSpace" runat="server" Text=" " />
			<wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancelClick" />
		</wx:NavigationBar>
	</form>
</body>
</html>
