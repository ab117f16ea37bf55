using System;
using Welririx.Core;

namespace Welririx.Core.Business
{
	public enum AccountStatus
	{
		Active,
		Inactive,
		Closed
	}

	public class Address
	{
		public int AddressKey { get; set; }
	}

	/// <summary>An account; balances are sums of open amounts, the credit positive. HasCredits is the credit flag.</summary>
	public interface IAccount
	{
		int AccountKey { get; set; }
		string Number { get; set; }
		AccountStatus Status { get; }
		Address Address { get; }
		bool IsArranged { get; }
		decimal DisputedBalance { get; }
		bool IsInCollections { get; }
		bool IsBankrupt { get; }
		bool IsInLien { get; }
		bool OnBudgetBilling { get; }
		bool HasCredits { get; }
		decimal CreditBalance { get; }
		decimal PropertyBasedDebitBalance { get; }
		decimal NonPropertyBasedDebitBalance { get; }

		Result LoadByKey();
		/// <summary>Loads the account by Number; AccountKey is 0 when there is none.</summary>
		Result Load();

		/// <summary>Applies the open credits to the open debits; HasCredits tells if credit is left.</summary>
		Result ReconcileAccount(DateTime p_dtAsOf);

		Result TurnCreditFlagOff();

		/// <summary>Moves the chosen balances to the target; p_bTransferred is false when the user may not.</summary>
		Result TransferBalance(IAccount p_objTargetAccount, bool p_bCredit, bool p_bPropertyBased, bool p_bNonPropertyBased, int p_iBillTypeKey, ref bool p_bTransferred);
	}
}
