<%@ Control Language="C#" Inherits="Welririx.Billing.NonPropertyBasedDebitBalance" %>
<wx:Label ID="lblTransferFromAccountNumber" runat="server" Text="From Account: " /><br />
<wx:CheckBox ID="cbNonPropertyDebitBalance" runat="server" Text="Non-Property Based Debit Balance: " /><br />
To Account: <wx:EditBox ID="ebToAccountNumber" runat="server" Binding="TargetAccount.Number" Required="true" PopupHandler="OnAccountNumberCustomPopupClick" /><br />
Bill Type: <wx:EditBox ID="ebBillType" runat="server" Binding="BillType.BillType" Required="true" PopupHandler="OnBillTypeCustomPopupClick" />
