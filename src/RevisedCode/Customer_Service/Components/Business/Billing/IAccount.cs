using System;
using Welririx.Core;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Status of an account.
	/// </summary>
	public enum AccountStatus
	{
		Active,
		Inactive,
		Closed
	}

	/// <summary>
	/// The service address of an account.
	/// </summary>
	public class Address
	{
		public int AddressKey { get; set; }
	}

	/// <summary>
	/// A customer account, its standing and its balances.
	/// </summary>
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

		/// <summary>
		/// The credit flag: set when a credit reaches the account, turned off when reconciliation leaves none.
		/// </summary>
		bool HasCredits { get; }

		/// <summary>
		/// Sum of the open credits, as a positive amount.
		/// </summary>
		decimal CreditBalance { get; }
		decimal PropertyBasedDebitBalance { get; }
		decimal NonPropertyBasedDebitBalance { get; }

		/// <summary>
		/// Loads the account by AccountKey; fails when there is none.
		/// </summary>
		Result LoadByKey();

		/// <summary>
		/// Loads the account by Number; AccountKey is 0 when there is none.
		/// </summary>
		Result Load();

		/// <summary>
		/// Applies the open credits to the open debits; HasCredits tells whether credit is left.
		/// </summary>
		Result ReconcileAccount(DateTime p_dtAsOf);

		/// <summary>
		/// Turns the credit flag off.
		/// </summary>
		Result TurnCreditFlagOff();

		/// <summary>
		/// Moves the chosen balances to the target with the bill type; p_bTransferred is false when the user
		/// may not use the transfer adjustment.
		/// </summary>
		Result TransferBalance(IAccount p_objTargetAccount, bool p_bCredit, bool p_bPropertyBased, bool p_bNonPropertyBased, int p_iBillTypeKey, ref bool p_bTransferred);
	}
}
