/*
 * Code-behind for a user control that holds the non-property debit balance check box on its own
 * and has an empty load handler.
 */
using System;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for NonPropertyBasedDebitBalance.
	/// </summary>
	public class NonPropertyBasedDebitBalance : System.Web.UI.UserControl
	{
		protected CheckBox cbNonPropertyDebitBalance;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
