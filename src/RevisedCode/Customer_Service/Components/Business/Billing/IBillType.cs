using Welririx.Core;

namespace Welririx.Core.Business
{
	/// <summary>
	/// In the seeded data, code RES has key 2 and COM has key 3.
	/// </summary>
	public interface IBillType
	{
		string BillType { get; set; }
		int BillTypeKey { get; set; }

		/// <summary>BillTypeKey is 0 when no bill type of the code is effective today.</summary>
		Result LoadEffectiveBillType(string p_sBillType);
	}
}
