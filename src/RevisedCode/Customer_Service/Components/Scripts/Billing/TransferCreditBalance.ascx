<%@ Control Language="C#" Inherits="Welririx.Billing.TransferCreditBalance" %>
<wx:GroupArea ID="gaTransferCreditBalance" runat="server" GroupingText="Transfer Credit Balance">
	<wx:Label ID="lblTransferFromAccountNumber" runat="server" Text="From Account: " /><br />
	<wx:Label ID="lblCreditBalance" runat="server" Text="Credit Balance: " /><br />
	To Account: <wx:EditBox ID="ebToAccountNumber" runat="server" Binding="TargetAccount.Number" Required="true" PopupHandler="OnAccountNumberCustomPopupClick" /><br />
	Bill Type: <wx:EditBox ID="ebBillType" runat="server" Binding="BillType.BillType" Required="true" PopupHandler="OnBillTypeCustomPopupClick" />
</wx:GroupArea>
