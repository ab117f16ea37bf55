/*
 * Code-behind for a balance transfer page that derives from the project's own Page class, not the
 * framework one, and declares a head, form, navigation bar, three buttons and a user control
 * container.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for TransferBalance.aspx.
	/// </summary>
	public class TransferBalance : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// ASP.NET binds these protected fields to the markup controls that have matching IDs.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected NavigationBar navBarTransferBalance;
		protected Button btnSave;
		protected Button btnSpace;
		protected Button btnCancel;
		protected UserControlContainer uccTransferBalance;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
