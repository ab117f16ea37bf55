/*
 * Opens the grid popup with the accounts whose number begins with the given text, sorted by
 * number, keeping only the key and number columns.
 */
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>The accounts whose number starts with the text: AccountKey, Account.Number.</summary>
	public class AccountNumberPopupApplet : GridPopupApplet
	{
		private const string m_TITLE = "Account Number";

		public Result InitView(string p_sAccountNumber)
		{
			// Empty text makes the pattern '%', which lists every account.
			DataTable objRows = new DataView(BillingData.Load().Tables["Account"], "Number LIKE '" + p_sAccountNumber + "%'",
				"Number", DataViewRowState.CurrentRows).ToTable(false, "AccountKey", "Number");
			objRows.Columns["Number"].ColumnName = "Account.Number";
			return OpenPopup(objRows, m_TITLE);
		}
	}
}
