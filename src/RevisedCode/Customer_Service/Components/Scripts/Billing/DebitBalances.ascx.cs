/*
 * Code-behind for a user control that pairs the property and non-property debit balance check
 * boxes and runs no code when it loads.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for DebitBalances.
	/// </summary>
	public class DebitBalances : System.Web.UI.UserControl
	{
		protected CheckBox cbPropertyDebitBalance;
		protected CheckBox cbNonPropertyDebitBalance;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
