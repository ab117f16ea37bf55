using System;
using System.Data;
using System.Globalization;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
	/// <summary>
	/// A bill type in the billing data.
	/// </summary>
	public class BillType : IBillType
	{
		private string m_sBillType;

		/// <summary>
		/// Creates the bill type for the user.
		/// </summary>
		public BillType(string p_sUser)
		{
		}

		string IBillType.BillType
		{
			get { return m_sBillType; }
			set { m_sBillType = value; }
		}

		public int BillTypeKey { get; set; }

		/// <summary>
		/// The filter of the bill types effective today.
		/// </summary>
		public static string EffectiveFilter
		{
			get { return string.Format(CultureInfo.InvariantCulture, "EffectiveDate <= #{0:MM/dd/yyyy}# AND ExpirationDate >= #{0:MM/dd/yyyy}#", DateTime.Today); }
		}

		public Result LoadEffectiveBillType(string p_sBillType)
		{
			Result res = Result.Success;
			DataRow[] objRows = BillingData.Load().Tables["BillType"].Select("Code = '" + p_sBillType.Replace("'", "''") + "' AND " + EffectiveFilter);
			BillTypeKey = objRows.Length > 0 ? (int)objRows[0]["BillTypeKey"] : 0;
			return res;
		}
	}
}
