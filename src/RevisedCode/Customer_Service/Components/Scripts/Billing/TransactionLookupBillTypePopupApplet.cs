using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>The bill types whose code starts with the text, effective ones only when asked: code, description, key.</summary>
	public class TransactionLookupBillTypePopupApplet : GridPopupApplet
	{
		private const string m_TITLE = "Bill Type";

		public Result InitView(string p_sBillType, bool p_bEffectiveOnly)
		{
			string sFilter = "Code LIKE '" + p_sBillType + "%'";
			if(p_bEffectiveOnly)
				sFilter += " AND " + BillType.EffectiveFilter;
			DataTable objRows = new DataView(BillingData.Load().Tables["BillType"], sFilter, "Code", DataViewRowState.CurrentRows).ToTable(false, "Code", "Description", "BillTypeKey");
			return OpenPopup(objRows, m_TITLE);
		}
	}
}
