/*
 * Code-behind for a user control that holds the property debit balance check box on its own and
 * has an empty load handler.
 */
using System;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for PropertyBasedDebitBalance.
	/// </summary>
	public class PropertyBasedDebitBalance : System.Web.UI.UserControl
	{
		protected CheckBox cbPropertyDebitBalance;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
