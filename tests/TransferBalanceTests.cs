/*
 * Drives Transfer Balance through the served site: each test opens the view for an account key
 * from Default.aspx, posts forms, and checks the rendered text and the rows of the data file. One
 * Site is shared by all tests in the class.
 */
using System.IO;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>Transfer Balance, used through the served site, from Default.aspx and the seeded data.</summary>
	public class TransferBalanceTests : IClassFixture<Site>
	{
		private readonly Site m_objSite;

		public TransferBalanceTests(Site p_objSite)
		{
			m_objSite = p_objSite;
			// xUnit builds a new instance for each test, so the data is reseeded before every test
			// while the server keeps running.
			m_objSite.Seed();
		}

		private static Browser Open(string p_sAccountKey)
		{
			// A new Browser means a new session for each opening.
			return new Browser().Get("/Default.aspx").Click("btnTransferBalance", "ebAccountKey", p_sAccountKey);
		}

		[Fact]
		public void OpensTheCreditViewOfAnEligibleAccount()
		{
			Browser objBrowser = Open("2");
			Assert.Matches("<title>\\s*Transfer Balance\\s*</title>", objBrowser.Html);
			Assert.Contains("Transfer Credit Balance From Account: 2000 Credit Balance: $50.00 To", objBrowser.Text);
		}

		[Theory]
		[InlineData("10")]
		[InlineData("11")]
		[InlineData("12")]
		[InlineData("13")]
		[InlineData("14")]
		[InlineData("15")]
		public void RefusesAnIneligibleAccount(string p_sAccountKey)
		{
			Browser objBrowser = Open(p_sAccountKey);
			Assert.EndsWith("/Default.aspx", objBrowser.Url);
			// Ending on Default.aspx shows that no view opened; key 15 expects the budget billing
			// refusal and the other keys the lien refusal.
			Assert.Contains(p_sAccountKey == "15" ? "on budget billing:" : "in lien:", objBrowser.Text);
		}

		[Theory]
		[InlineData("3", "3000 Property Based Debit Balance: $120.00 Non-Property Based Debit Balance: $30.00 To")]
		[InlineData("4", "4000 Property Based Debit Balance: $80.00 To")]
		[InlineData("5", "5000 Non-Property Based Debit Balance: $45.00 To")]
		[InlineData("7", "7000 Property Based Debit Balance: $30.00 To")]
		public void ShowsTheViewOfEachMixOfDebitsAfterReconciling(string p_sAccountKey, string p_sView)
		{
			Assert.Contains("From Account: " + p_sView, Open(p_sAccountKey).Text);
			// Account 7's row is checked in every case: only opening account 7 reconciles it and
			// clears the flag; for the other keys the flag keeps its seeded true.
			Assert.Equal(p_sAccountKey != "7", m_objSite.Rows("Account", "AccountKey = 7")[0]["HasCredits"]);
		}

		[Fact]
		public void ShowsNoBalanceAndItsOkClosesTheView()
		{
			Browser objBrowser = Open("6");
			Assert.Contains("This account has no balance to transfer. [OK]", objBrowser.Text);
			Assert.EndsWith("/Default.aspx", objBrowser.Click("OK").Url);
		}

		[Fact]
		public void CancelClosesTheView()
		{
			Assert.EndsWith("/Default.aspx", Open("2").Click("btnCancel").Url);
		}

		[Fact]
		public void TransfersACreditAndADebitBalance()
		{
			// Account 2's $50 credit lands on account 6 as an open amount of -50 with bill type
			// key 2. Then only account 3's non-property box is checked, so of its $120 and $30
			// debits only the $30 moves to account 8.
			Assert.Contains("The balance of 2000 was transferred to 6000. [OK]", Open("2").Click("btnSave", "ebToAccountNumber", "6000", "ebBillType", "RES").Text);
			Assert.Empty(m_objSite.Rows("Transaction", "AccountKey = 2 AND OpenAmount <> 0"));
			Assert.Single(m_objSite.Rows("Transaction", "AccountKey = 6 AND OpenAmount = -50 AND BillTypeKey = 2"));
			Assert.Single(m_objSite.Rows("Account", "AccountKey = 6 AND HasCredits = true"));
			Open("3").Click("btnSave", "ebToAccountNumber", "8000", "ebBillType", "COM", "cbNonPropertyDebitBalance", "on");
			Assert.Single(m_objSite.Rows("Transaction", "AccountKey = 3 AND OpenAmount <> 0"));
			Assert.Single(m_objSite.Rows("Transaction", "AccountKey = 8 AND OpenAmount = 30 AND BillTypeKey = 3 AND IsPropertyBased = false"));
		}

		[Theory]
		[InlineData("2", "", "RES", "", "ebToAccountNumber", "A value is required.")]
		[InlineData("2", "9999", "RES", "", "ebToAccountNumber", "There is no account with this number.")]
		[InlineData("2", "2000", "RES", "", "ebToAccountNumber", "The accounts are the same.")]
		[InlineData("2", "9000", "RES", "", "ebToAccountNumber", "The account is neither active nor inactive.")]
		[InlineData("3", "4000", "RES", "on", "cbPropertyDebitBalance", "The accounts are at different addresses.")]
		[InlineData("3", "6000", "RES", "", "messagebox", "Select a balance to transfer.")]
		[InlineData("2", "6000", "OLD", "", "ebBillType", "This bill type is not effective today.")]
		public void RefusesATransferThatBreaksARule(string p_sAccountKey, string p_sTo, string p_sBillType, string p_sChecked, string p_sBeside, string p_sMessage)
		{
			string sData = File.ReadAllText(m_objSite.DataFile);
			Browser objBrowser = Open(p_sAccountKey).Click("btnSave", "ebToAccountNumber", p_sTo, "ebBillType", p_sBillType, "cbPropertyDebitBalance", p_sChecked);
			// The message must come right after the named control's ID: past the rest of its tag,
			// an optional label or input such as the popup button, and one opening tag. For
			// "messagebox" this is the box's class, then its <p>.
			Assert.Matches(p_sBeside + "\"[^>]*>(<label[^>]*>[^<]*</label>|<input[^>]*>)?<[^>]*>" + p_sMessage, objBrowser.Html);
			// Comparing the whole file shows that a refused transfer writes nothing.
			Assert.Equal(sData, File.ReadAllText(m_objSite.DataFile));
		}

		[Fact]
		public void RefusesAUserWithoutTheTransferAdjustmentAndClosesTheView()
		{
			// Renames every quoted csr value in the data, after which the save is expected to be
			// refused.
			File.WriteAllText(m_objSite.DataFile, File.ReadAllText(m_objSite.DataFile).Replace("\"csr\"", "\"other\""));
			Browser objBrowser = Open("2").Click("btnSave", "ebToAccountNumber", "6000", "ebBillType", "RES");
			Assert.EndsWith("/Default.aspx", objBrowser.Url);
			Assert.Contains("You need the transfer balance adjustment. [OK]", objBrowser.Text);
			Assert.Empty(m_objSite.Rows("Transaction", "AccountKey = 6"));
		}

		[Fact]
		public void PicksTheTargetAccountFromThePopup()
		{
			// The popup button is posted with the box set to 101; the expected list is accounts 10
			// to 15, and the first Choose puts 1010 back into the view.
			Browser objBrowser = Open("3").Click("ebToAccountNumber$popup", "ebToAccountNumber", "101");
			Assert.Contains("Account.Number [Choose] 10 1010 [Choose] 11 1011 [Choose] 12 1012 [Choose] 13 1013 [Choose] 14 1014 [Choose] 15 1015 [Cancel]", objBrowser.Text);
			Assert.Contains("To Account: [1010]", objBrowser.Click("Choose").Text);
			// No ebToAccountNumber pair is given, so the box keeps the number set from the popup.
			objBrowser.Click("btnSave", "ebBillType", "RES", "cbPropertyDebitBalance", "on");
			Assert.Single(m_objSite.Rows("Transaction", "AccountKey = 10 AND OpenAmount = 120"));
		}

		[Fact]
		public void PicksTheBillTypeFromThePopup()
		{
			// The list is sorted by code and lacks OLD, which the refusal test shows is not
			// effective; each row shows code, description and key, and the first Choose picks COM.
			Browser objBrowser = Open("5").Click("ebBillType$popup");
			Assert.Contains("BillTypeKey [Choose] COM Commercial 3 [Choose] RES Residential 2 [Cancel]", objBrowser.Text);
			Assert.Contains("Bill Type: [COM]", objBrowser.Click("Choose").Text);
			objBrowser.Click("btnSave", "ebToAccountNumber", "6000", "cbNonPropertyDebitBalance", "on");
			Assert.Single(m_objSite.Rows("Transaction", "AccountKey = 6 AND OpenAmount = 45 AND BillTypeKey = 3"));
		}
	}
}
