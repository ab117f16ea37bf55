/*
 * Loads one account's fields and balances from the billing DataSet, then reconciles its open
 * amounts or transfers them to another account. Each public operation loads the whole DataSet
 * through BillingData and selects this account's transactions by AccountKey plus a kind filter.
 * Apply changes their OpenAmount, and operations that change data write the whole set back with
 * Save. OpenTransactions filters by the current AccountKey, so the key must be set, directly or by
 * Load, before balances, reconciling or transfers mean anything. The user name given to the
 * constructor only decides whether TransferBalance may run.
 */
using System;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
	/// <summary>An account in the billing data; its balances are sums of the open amounts of its transactions.</summary>
	public class Account : IAccount
	{
		//open transactions of each kind: credits have negative amounts
		private const string m_CREDIT = "OpenAmount < 0";
		/// <summary>
		/// ReconcileAccount uses the plain filter "OpenAmount &gt; 0" to take both debit kinds at
		/// once.
		/// </summary>
		private const string m_PROPERTYDEBIT = "OpenAmount > 0 AND IsPropertyBased = true";
		private const string m_NONPROPERTYDEBIT = "OpenAmount > 0 AND IsPropertyBased = false";

		/// <summary>
		/// A UserAdjustment row for this user must have this AdjustmentType before TransferBalance
		/// moves anything.
		/// </summary>
		private const string m_TRANSFERADJUSTMENT = "TransferBalanceAdjustment";

		private readonly string m_sUser;

		public Account(string p_sUser)
		{
			m_sUser = p_sUser;
		}

		public int AccountKey { get; set; }
		public string Number { get; set; }
		public AccountStatus Status { get; set; }
		public Address Address { get; set; }
		public bool IsArranged { get; set; }
		public decimal DisputedBalance { get; set; }
		public bool IsInCollections { get; set; }
		public bool IsBankrupt { get; set; }
		public bool IsInLien { get; set; }
		public bool OnBudgetBilling { get; set; }
		public bool HasCredits { get; set; }
		public decimal CreditBalance { get; set; }
		public decimal PropertyBasedDebitBalance { get; set; }
		public decimal NonPropertyBasedDebitBalance { get; set; }

		public Result LoadByKey()
		{
			Result res = Result.Success;
			DataSet objData = BillingData.Load();
			// FindAccount gives null when no row has the key, which turns into a Failure result
			// instead of an exception.
			DataRow objRow = FindAccount(objData, AccountKey);
			if(null != objRow)
				Fill(objData, objRow);
			else
				res += new Result(this, 0, ResultSeverity.Failure, "There is no account with the key " + AccountKey + ".");
			return res;
		}

		public Result Load()
		{
			Result res = Result.Success;
			DataSet objData = BillingData.Load();
			DataRow objRow = objData.Tables["Account"].Select("Number = '" + Number + "'").FirstOrDefault();
			// The key is reset first, so a number with no row leaves AccountKey at 0; the result
			// is Success either way.
			AccountKey = 0;
			if(null != objRow)
				Fill(objData, objRow);
			return res;
		}

		public Result ReconcileAccount(DateTime p_dtAsOf)
		{
			Result res = Result.Success;
			DataSet objData = BillingData.Load();
			DataRow[] objCredits = OpenTransactions(objData, m_CREDIT);
			DataRow[] objDebits = OpenTransactions(objData, "OpenAmount > 0");
			// Example: credits of -30 and -50 give 80 of credit, and debits of 100 give 100, so 80
			// is applied to each side; credits end at 0 and debits at 20.
			decimal dApplied = Math.Min(-Sum(objCredits), Sum(objDebits));
			Apply(objCredits, dApplied);
			Apply(objDebits, dApplied);
			BillingData.Save(objData);
			SetBalances(objData);
			// HasCredits is false only when the remaining credit equals
			// NullDefault.DecimalDefault; only this object changes, not the row's HasCredits
			// column.
			HasCredits = CreditBalance != NullDefault.DecimalDefault;
			return res;
		}

		public Result TurnCreditFlagOff()
		{
			Result res = Result.Success;
			DataSet objData = BillingData.Load();
			// The account row is indexed directly, so an AccountKey with no row throws here before
			// anything is saved.
			FindAccount(objData, AccountKey)["HasCredits"] = false;
			BillingData.Save(objData);
			HasCredits = false;
			return res;
		}

		/// <summary>Per kind: closes the open transactions, posts the adjustment here and the amount, open, on the target.</summary>
		public Result TransferBalance(IAccount p_objTargetAccount, bool p_bCredit, bool p_bPropertyBased, bool p_bNonPropertyBased, int p_iBillTypeKey, ref bool p_bTransferred)
		{
			Result res = Result.Success;
			DataSet objData = BillingData.Load();
			// Without a matching adjustment row, nothing is moved or saved and p_bTransferred
			// comes back false.
			p_bTransferred = objData.Tables["UserAdjustment"].Select("UserName = '" + m_sUser + "' AND AdjustmentType = '" + m_TRANSFERADJUSTMENT + "'").Length > 0;
			if(p_bTransferred)
			{
				if(p_bCredit)
				{
					Move(objData, m_CREDIT, false, p_objTargetAccount.AccountKey, p_iBillTypeKey);
					// The target's credit flag is set in the data, because the moved credit stays
					// open on the target.
					FindAccount(objData, p_objTargetAccount.AccountKey)["HasCredits"] = true;
				}
				if(p_bPropertyBased)
					Move(objData, m_PROPERTYDEBIT, true, p_objTargetAccount.AccountKey, p_iBillTypeKey);
				if(p_bNonPropertyBased)
					Move(objData, m_NONPROPERTYDEBIT, false, p_objTargetAccount.AccountKey, p_iBillTypeKey);
				// One save after every chosen kind, so all the moves are written together or not
				// at all.
				BillingData.Save(objData);
			}
			return res;
		}

		private void Move(DataSet p_objData, string p_sKind, bool p_bPropertyBased, int p_iTargetAccountKey, int p_iBillTypeKey)
		{
			DataRow[] objRows = OpenTransactions(p_objData, p_sKind);
			// Credits sum negative, so Math.Abs gives Apply a positive amount: credits of -30 and
			// -50 give 80, which brings both rows to 0.
			decimal dAmount = Sum(objRows);
			Apply(objRows, Math.Abs(dAmount));
			DataTable objTransactions = p_objData.Tables["Transaction"];
			// New keys are the current maximum plus one and plus two.
			int iKey = (int)objTransactions.Compute("Max(TransactionKey)", NullDefault.StringDefault);
			// The source gets the opposite of the sum: moving debits of 100 posts -100 here and
			// posts 100, open, on the target.
			objTransactions.Rows.Add(iKey + 1, AccountKey, p_iBillTypeKey, -dAmount, NullDefault.DecimalDefault, p_bPropertyBased);
			objTransactions.Rows.Add(iKey + 2, p_iTargetAccountKey, p_iBillTypeKey, dAmount, dAmount, p_bPropertyBased);
		}

		private void Fill(DataSet p_objData, DataRow p_objRow)
		{
			// The casts need every column filled; BillingData.Load replaces nulls with column
			// defaults. Enum.Parse throws if Status names no AccountStatus member.
			AccountKey = (int)p_objRow["AccountKey"];
			Number = (string)p_objRow["Number"];
			Status = (AccountStatus)Enum.Parse(typeof(AccountStatus), (string)p_objRow["Status"]);
			Address = new Address { AddressKey = (int)p_objRow["AddressKey"] };
			IsArranged = (bool)p_objRow["IsArranged"];
			DisputedBalance = (decimal)p_objRow["DisputedBalance"];
			IsInCollections = (bool)p_objRow["IsInCollections"];
			IsBankrupt = (bool)p_objRow["IsBankrupt"];
			IsInLien = (bool)p_objRow["IsInLien"];
			OnBudgetBilling = (bool)p_objRow["OnBudgetBilling"];
			HasCredits = (bool)p_objRow["HasCredits"];
			SetBalances(p_objData);
		}

		private void SetBalances(DataSet p_objData)
		{
			// Credits are negated so the balance is positive: -30 and -50 give 80.
			CreditBalance = -Sum(OpenTransactions(p_objData, m_CREDIT));
			PropertyBasedDebitBalance = Sum(OpenTransactions(p_objData, m_PROPERTYDEBIT));
			NonPropertyBasedDebitBalance = Sum(OpenTransactions(p_objData, m_NONPROPERTYDEBIT));
		}

		private static DataRow FindAccount(DataSet p_objData, int p_iAccountKey)
		{
			return p_objData.Tables["Account"].Select("AccountKey = " + p_iAccountKey).FirstOrDefault();
		}

		private DataRow[] OpenTransactions(DataSet p_objData, string p_sKind)
		{
			// Sorted by TransactionKey, so Apply reduces rows in ascending key order.
			return p_objData.Tables["Transaction"].Select("AccountKey = " + AccountKey + " AND " + p_sKind, "TransactionKey");
		}

		private static decimal Sum(DataRow[] p_objRows)
		{
			// An empty set sums to 0.
			return p_objRows.Sum(objRow => (decimal)objRow["OpenAmount"]);
		}

		/// <summary>Takes the amount off the open amounts, in order, toward zero.</summary>
		private static void Apply(DataRow[] p_objRows, decimal p_dAmount)
		{
			foreach(DataRow objRow in p_objRows)
			{
				decimal dOpen = (decimal)objRow["OpenAmount"];
				// Example: open 30 and 50 with an amount of 60 gives 0 and 20. An open amount of
				// -30 with 20 gives -10. A row at 0 stays at 0, and any amount left after the last
				// row is dropped.
				decimal dApplied = Math.Min(Math.Abs(dOpen), p_dAmount);
				objRow["OpenAmount"] = dOpen - Math.Sign(dOpen) * dApplied;
				p_dAmount -= dApplied;
			}
		}
	}
}
