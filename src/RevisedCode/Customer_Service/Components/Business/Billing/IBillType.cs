using Welririx.Core;

namespace Welririx.Core.Business
{
	/// <summary>
	/// A bill type.
	/// </summary>
	public interface IBillType
	{
		/// <summary>
		/// The bill type's code.
		/// </summary>
		string BillType { get; set; }
		int BillTypeKey { get; set; }

		/// <summary>
		/// Loads the bill type of the code that is effective today; BillTypeKey is 0 when there is none.
		/// </summary>
		Result LoadEffectiveBillType(string p_sBillType);
	}
}
