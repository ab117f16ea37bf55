/*
 * Looks up a bill type's key by code, limited to rows effective today. EffectiveFilter builds the
 * DataTable date filter, which the bill type lookup popup also uses.
 */
using System;
using System.Data;
using System.Globalization;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
	public class BillType : IBillType
	{
		private string m_sBillType;

		public BillType(string p_sUser)
		{
		}

		string IBillType.BillType
		{
			get { return m_sBillType; }
			set { m_sBillType = value; }
		}

		public int BillTypeKey { get; set; }

		/// <summary>The filter of the bill types effective today.</summary>
		public static string EffectiveFilter
		{
			// Invariant culture and MM/dd/yyyy match how DataTable expressions read #...# date
			// literals; a row is effective when today falls within its range, both ends included.
			get { return string.Format(CultureInfo.InvariantCulture, "EffectiveDate <= #{0:MM/dd/yyyy}# AND ExpirationDate >= #{0:MM/dd/yyyy}#", DateTime.Today); }
		}

		public Result LoadEffectiveBillType(string p_sBillType)
		{
			Result res = Result.Success;
			DataRow[] objRows = BillingData.Load().Tables["BillType"].Select("Code = '" + p_sBillType + "' AND " + EffectiveFilter);
			// 0 when no effective row matches; the first row when several do.
			BillTypeKey = objRows.Length > 0 ? (int)objRows[0]["BillTypeKey"] : 0;
			return res;
		}
	}
}
