/*
 * Code-behind for a user control with labels for the source account number and credit balance, and
 * edit boxes for a destination account number and bill type.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for TransferCreditBalance.
	/// </summary>
	public class TransferCreditBalance : System.Web.UI.UserControl
	{
		protected GroupArea gaTransferCreditBalance;
		protected Label lblTransferFromAccountNumber;
		protected Label lblCreditBalance;
		protected EditBox ebToAccountNumber;
		protected EditBox ebBillType;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
