using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for TransferBalanceApplet.
	/// </summary>
	public class TransferBalanceApplet : ChildVisualApplet
	{
		//declare the result codes specific to this class
		struct AppletResultCodes
		{
			public const long NULLComponent  = 0;
			public const long NOTFOUNDControl  = 1;
			public const long FAILEDOperation  = 2;
		}

		//constant declaration
		private const string m_PAGE = "/TransferBalance.aspx";
		private const string m_CREDITBALANCEAscx = "/TransferCreditBalance.ascx";
		private const string m_DEBITBALANCESAscx = "/DebitBalances.ascx";
		private const string m_PROPERTYBASEDDEBITBALANCEAscx = "/PropertyBasedDebitBalance.ascx";
		private const string m_NONPROPERTYBASEDDEBITBALANCEAscx = "/NonPropertyBasedDebitBalance.ascx";

		//Applet size constant
		private const int m_WIDTH = 470;
		private const int m_HEIGHT = 400;
	
		// Resource key constant
		private const string m_PAGETITLE = "PageTitle";

		//Component Internal ID
		private const string m_SOURCEACCOUNT = "SourceAccount";
		private const string m_TARGETACCOUNT = "TargetAccount";
		private const string m_BILLTYPE = "BillType";

		//Constant Declaration - ComponentMonikers
		private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
		private const string m_BILLTYPEMoniker = "Welririx.Billing.BillType";

		//Control ids
		private const string m_TRANSFERBALANCEUcc = "uccTransferBalance";
		private const string m_TOACCOUNTNUMBEREditBox = "ebToAccountNumber";
		private const string m_PROPERTYDEBITBALANCECheckBox = "cbPropertyDebitBalance";
		private const string m_NONPROPERTYDEBITBALANCECheckBox = "cbNonPropertyDebitBalance";
		private const string m_TRANSFERFROMACCOUNTNUMBERLabel = "lblTransferFromAccountNumber";
		private const string m_CREDITBALANCELabel = "lblCreditBalance";
		private const string m_BILLTYPEEditBox = "ebBillType";

		//Resource Keys
		private const string m_NOBALANCE = "NoBalance";
		private const string m_ACCOUNTNOTACTIVE = "AccountNotActive";
		private const string m_ADDRESSNOTSAME = "AddressNotSame";
		private const string m_BALANCETRANSFERRED = "BalanceTransferred";
		private const string m_NOTEFFECTIVEBILLTYPE = "BillTypeNotEffective";
		private const string m_NOTUTILITYFAMILY = "BillingFamilyNotUtility";
		private const string m_OPTIONNOTSELECTED = "NoOptionSelected";
		private const string m_NoTransferBalAdjFound = "UseForTransferAdjustmentRequired";
		private const string m_NoTransferBalDepAdjFound = "UseForTransferDepositAdjustmentRequired";
		private const string m_ACCOUNTSAME = "AccountsAreSame";

		//Custom Pop-up constants
		private const string m_ACCOUNTNUMBERPOPUPAPPLETMoniker = "Welririx.Billing.AccountNumberPopupApplet";
		private const string m_TRANSACTIONLOOKUPBILLTYPEPOPUPAPPLETMoniker = "Welririx.Billing.TransactionLookupBillTypePopupApplet";
		
		//methods implementation

		#region VisualApplet members

		protected override string PageUrl
		{
			get { return PagePath + m_PAGE; }
		}

		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			// Components are created only if the base defaults succeeded. When NewComponent yields
			// null or a non-IAccount, nothing is stored under that ID, and later GetByID lookups
			// return null and produce NULLComponent failures.
			res += base.SetDefaultValues();
			if(res.IsSuccess)
			{
				//Instantiate the Account component and add it to the Component List with the 
				//apppropriate internal ID.
				IAccount objSourceAccount = NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
				if (null != objSourceAccount)
				{
					// Source and target are two distinct Account instances told apart only by
					// these internal IDs.
					this.CompList.Add(objSourceAccount, TransferBalanceApplet.m_SOURCEACCOUNT);
				}
				//Instantiate the Account component and add it to the Component List with the 
				//apppropriate internal ID.
				IAccount objTargetAccount = NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
				if (null != objTargetAccount)
				{
					this.CompList.Add(objTargetAccount, TransferBalanceApplet.m_TARGETACCOUNT);
				}
				//Instantiate the BillType component and add it to the Component List with the 
				//apppropriate internal ID.
				IBillType objBillType = NewComponent(m_BILLTYPEMoniker, CurrentUser) as IBillType;
				if (null != objBillType)
				{
					this.CompList.Add(objBillType, TransferBalanceApplet.m_BILLTYPE);
				}
			}
			return res;
		}

		/// <summary>
		/// Calls appropriate subclass methods to cleanup the variables/states whenever OnClose command is received.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		#endregion

		#region Applet methods

		public Result InitView(object p_objAccountKey)
		{
			Result res = Result.Success;
			IAccount objSourceAccount = this.CompList.GetByID(m_SOURCEACCOUNT) as IAccount;
			if(null != objSourceAccount)
			{
				// The source component only receives the key here; InitialLoad loads it later. The
				// separate instance below is loaded just to check eligibility and is never added
				// to CompList.
				objSourceAccount.AccountKey = Converter.CastToInt(p_objAccountKey);
				IAccount objAccount =  ServerApplication.NewComponent(m_ACCOUNTMoniker,CurrentUser) as IAccount;
				if(null != objAccount)
				{
					objAccount.AccountKey = Converter.CastToInt(p_objAccountKey);
					res += objAccount.LoadByKey();
					if(res.IsSuccess)
					{
						//The account is not available for Transfer Balance functionality
						if(objAccount.IsArranged || objAccount.DisputedBalance > 0 || objAccount.IsInCollections || objAccount.IsBankrupt || objAccount.IsInLien || objAccount.OnBudgetBilling)
						{
							if(objAccount.OnBudgetBilling)
							{
								res = DisplayMessage("INVALIDTransferBalanceBB", CmdShowMessageBox.MessageBoxType.Error);
							}
							else
							{
								res = DisplayMessage("INVALIDTransferBalance", CmdShowMessageBox.MessageBoxType.Error);
							}
						}
						else	//show the TransferBalance page
						{
							/*
							 * Opens the modal window object for the TransferBalance page.
							 */
							res += this.OpenModalWindow(PageUrl, m_WIDTH, m_HEIGHT, ServerApplication.Strings.LoadLocalString(m_PAGETITLE, this));
						}
					}
				}
				else//Account object is null
				{
					res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL Account object in the InitView().");
				}
			}
			else//Account object is null
			{
				res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL Account object in the InitView().");
			}
			return res;
		}

		/// <summary>
		/// Performs the following operations:
		/// 1) Loads the Component
		/// 2) Adds the Component to the Component list
		/// 2) Maps the Component with the User Control
		/// </summary>
		/// <returns></returns>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			
			IAccount objSourceAccount = CompList.GetByID(m_SOURCEACCOUNT) as IAccount;
			if(null != objSourceAccount)
			{
				res += objSourceAccount.LoadByKey();
				//system has not gone through reconcilliation yet.
				if(res.IsSuccess && objSourceAccount.HasCredits)
				{
					// Reconciliation only runs while the loaded source account still reports
					// credits. If it clears them, the account is reloaded and its credit flag
					// turned off, so the page is rendered from post-reconciliation balances. Note
					// that res is reassigned, not accumulated, on the reload.
					res += objSourceAccount.ReconcileAccount(NullDefault.DateTimeDefault);
					if(res.IsSuccess && !objSourceAccount.HasCredits)
					{
						res = objSourceAccount.Load();
						res += objSourceAccount.TurnCreditFlagOff();
					}
				}
				// The page is rendered only if the load and any reconciliation succeeded;
				// base.InitialLoad is likewise skipped on failure.
				if(res.IsSuccess)
					res += RenderTransferBalancePage(objSourceAccount);
			}
			else//Account object is null
			{
				res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL Account object in the InitialLoad().");
			}
			//Finally, overriding common methods
			if(res.IsSuccess)
				res += base.InitialLoad();
			
			return res;
		}
	
		#endregion

		#region Command Handlers

		public Result OnSaveClick()
		{
			Result res = Result.Success;
			//flag indicates whether to display Transfer Credit Balance, Transger Debit Balance (Pr and NonPr), BalanceTransferred or NoBalanceAvailable messages.
			bool bIsCredit = NullDefault.BoolDefault;
			bool bIsPropertyBased = NullDefault.BoolDefault;
			bool bIsNonPropertyBased = NullDefault.BoolDefault;
			bool bIsTargetAccountValid = NullDefault.BoolDefault;
			bool bIsBalanceTransferred = NullDefault.BoolDefault;
			IAccount objSourceAccount = CompList.GetByID(TransferBalanceApplet.m_SOURCEACCOUNT) as IAccount;
			IAccount objTargetAccount = CompList.GetByID(TransferBalanceApplet.m_TARGETACCOUNT) as IAccount;
			// Order of steps: page validation, option flags, target load, target validation,
			// option check, bill type, transfer. If ValidatePageControls returns false, nothing
			// further happens and res stays a success.
			if(null != objSourceAccount && null != objTargetAccount)
			{
				//validate the Page controls
				if(ValidatePageControls())
				{
					//set flag indicating which transfer balance option to display
					res += SetStatus(objSourceAccount, out bIsCredit, out bIsPropertyBased, out bIsNonPropertyBased);
					if(res.IsSuccess)
					{
						res += objTargetAccount.Load();
					}
					//validate the target account
					if (res.IsSuccess && objTargetAccount.AccountKey > 1)
					{
						//validate accounts
						res += ValidateUserInputs(out bIsTargetAccountValid, objSourceAccount, objTargetAccount);
						//call transfer balance method on the Account component.
						if(res.IsSuccess)
						{
							if(bIsTargetAccountValid)
							{
								//No option being selected
								if(!bIsCredit && !bIsPropertyBased && !bIsNonPropertyBased)
								{
									res += DisplayMessage(TransferBalanceApplet.m_OPTIONNOTSELECTED, NullDefault.StringDefault, null);
								}
								else
								{
									//BillType Validation
									IBillType objBillType = this.CompList.GetByID(TransferBalanceApplet.m_BILLTYPE) as IBillType;
									
									if(null != objBillType)
									{
										res += objBillType.LoadEffectiveBillType(objBillType.BillType);
										// The bill type key must be above 1 after
										// LoadEffectiveBillType, or the InValidBillType message is
										// set on the bill type edit box and no transfer is
										// attempted.
										if(res.IsSuccess && objBillType.BillTypeKey > 1)
										{
											// bIsBalanceTransferred is passed by ref and starts
											// false. A false flag sends the flow to the missing
											// adjustment access branch below. That branch tests
											// only the flag, not res.
											res += objSourceAccount.TransferBalance(objTargetAccount, bIsCredit, bIsPropertyBased, bIsNonPropertyBased, objBillType.BillTypeKey, ref bIsBalanceTransferred) ;
											//balance transferred without problem
											if(res.IsSuccess && bIsBalanceTransferred == true)
											{
												string sWarningMessage = NullDefault.StringDefault;
												// The format arguments are the source number first
												// and the target number second.
												sWarningMessage = base.LoadLocalString(TransferBalanceApplet.m_BALANCETRANSFERRED, new String[2]{objSourceAccount.Number, objTargetAccount.Number});
												if(res.IsSuccess)
													res += base.OpenMessageBox(sWarningMessage, CmdShowMessageBox.MessageBoxType.Error, null, new CmdShowMessageBox.MessageBoxButton[]{CmdShowMessageBox.MessageBoxButton.OK});
												//close the TransferBalance View
												if(res.IsSuccess)
													res += CloseModalView(true);
											}
												//the current user not have access to the required TransferBalanceAdjustment and TrasferBalanceDepositAdjustment.
											else if(!bIsBalanceTransferred)
											{
												//Missing Required Access
												res += DisplayMessage(TransferBalanceApplet.m_NoTransferBalAdjFound, NullDefault.StringDefault, null);
												if(res.IsSuccess)
													res += CloseModalView(true, "Cancel");
											}
										}
											//Invalid Bill Type was entered.
										else
										{
											string sWarningMessage = NullDefault.StringDefault;
											res += ServerApplication.Strings.LoadLocalString(ref sWarningMessage, this, "InValidBillType");
											if(res.IsSuccess)
												res += this.Page.AddCommand(new CmdSetValidationMsg(this.GetDecoratedName(TransferBalanceApplet.m_BILLTYPEEditBox), sWarningMessage));
										}
									}
								}
							}
						}
					}
					else
					{
						string sWarningMessage = NullDefault.StringDefault;
						res += ServerApplication.Strings.LoadLocalString(ref sWarningMessage, this, "InValidAccount");
						if(res.IsSuccess)
							res += this.Page.AddCommand(new CmdSetValidationMsg(this.GetDecoratedName(TransferBalanceApplet.m_TOACCOUNTNUMBEREditBox), sWarningMessage));
					}
				}
			}
			else//Account object is null
			{
				res += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Failure, 
					"Source Account or Target Account object is NULL in the OnSaveClick().");
			}
			return res;
		}

		/// <summary>
		/// Method called when the to Account Number custom pop-up button is clicked.
		/// </summary>
		/// <returns></returns>
		public Result OnAccountNumberCustomPopupClick()
		{
			Result res = Result.Success;
					
			//Fetuch the applet control values to validate
			string sAccountNumber = Converter.CastToString(GetControlValue(GetDecoratedName(TransferBalanceApplet.m_TOACCOUNTNUMBEREditBox)));
			
			// The current to-account text is passed to the popup applet along with the close
			// handler.
			res += CallChildApplet(TransferBalanceApplet.m_ACCOUNTNUMBERPOPUPAPPLETMoniker,  
				new EventDelegate(OnAccountNumberPopupClosed), sAccountNumber);
			return res;
		}
		
		public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
		{
			Result res = Result.Success;
			if(p_SelectedAccountInfo.Length > 0)
			{
				// Only the first argument is read, and only as a GridState. Any other type leaves
				// the target account and edit box unchanged.
				GridState objGridState = p_SelectedAccountInfo[0] as GridState;
				if(null != objGridState && objGridState.SelectedRows.Count > 0)
				{
					GridState.GridRow objRow = objGridState.SelectedRows[0];
					string sAccountNumber = Converter.CastToString(objRow.Cells["Account.Number"].Value);

					IAccount objTargetAccount = CompList.GetByID(TransferBalanceApplet.m_TARGETACCOUNT) as IAccount;
					if(null != objTargetAccount)
					{
						// The account key comes from cell 0 and the number from the
						// "Account.Number" cell of the first selected row only.
						objTargetAccount.AccountKey = Converter.CastToInt(objRow.Cells[0].Value);
						objTargetAccount.Number = sAccountNumber;
					}
					else//Target Account object is null
					{
						res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL Account object in the OnAccountNumberPopupClosed().");
					}
					
					//set the value to the Account Number edit box
					res += SetControlValue(VContext.SourceID, sAccountNumber);
				}
			}
			return res;
		}
		
		/// <summary>
		/// Method called when the bill type custom pop-up button is clicked
		/// </summary>
		/// <returns></returns>
		public Result OnBillTypeCustomPopupClick()
		{
			Result res = Result.Success;
			//props are service and bill type, of which only bill type can be passed to the method for now.
			res += CallChildApplet(TransferBalanceApplet.m_TRANSACTIONLOOKUPBILLTYPEPOPUPAPPLETMoniker, new
				EventDelegate(OnBillTypePopupClose), NullDefault.StringDefault, true);
			return res;
		}
		
		/// <summary>
		/// Method called when returning from the bill type custom pop-up buttom.
		/// </summary>
		/// <returns></returns>
		public Result OnBillTypePopupClose(params object[] p_SelectedRecord)
		{
			Result res = Result.Success;
			if(p_SelectedRecord != null && p_SelectedRecord.Length > 0)
			{
				// A direct cast, so a first argument that is not a GridState throws instead of
				// being ignored.
				GridState gridstateResult = (GridState)p_SelectedRecord[0];
				if (gridstateResult.SelectedRows.Count > 0)
				{
					IBillType objBillType = CompList.GetByID(TransferBalanceApplet.m_BILLTYPE) as IBillType;
					if(null != objBillType)
					{
						// The key comes from cell 2 and the displayed bill type from cell 0 of the
						// first selected row.
						objBillType.BillTypeKey = Converter.CastToInt(gridstateResult.SelectedRows[0].Cells[2].Value);
					}
					else//Bill Type object is null
					{
						res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL BillType object in the OnBillTypePopupClose().");
					}
					string sBillType = Converter.CastToString(gridstateResult.SelectedRows[0].Cells[0].Value);
					res += SetControlValueContaining(TransferBalanceApplet.m_BILLTYPEEditBox, sBillType);
				}
			}
			return res;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Displays the message to the user using the MessageBox.
		/// </summary>
		/// <param name="p_msgType"></param>
		private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType)
		{
			Result res = Result.Success;
			string sWarningMessage = NullDefault.StringDefault;

			// With no string table, or an empty lookup result, no box is shown and res can still
			// be a success.
			if(ServerApplication.Strings != null)
			{
				res += ServerApplication.Strings.LoadLocalString(ref sWarningMessage, this, p_sMsgID);
			}
			//Display the Message box
			if(res.IsSuccess && null != sWarningMessage && sWarningMessage.Length > 0)
			{
				res += base.OpenMessageBox(sWarningMessage, p_msgType);
			}
			return res;
		}
		
		/// <summary>
		/// Displays the message to the user using the Message box/set validation message.
		/// </summary>
		/// <param name="p_sMessageID"></param>
		/// <param name="p_sControlId"></param>
		/// <param name="p_eDelegate"></param>
		private Result DisplayMessage(string p_sMessageID, string p_sControlId, EventDelegate p_eDelegate)
		{
			Result res = Result.Success;
			string sMessageCaption= "Transfer Balance";
			//Fetch the localized string
			string sMessage = NullDefault.StringDefault;
			//One of the arguments is the name of control that will be validating a business rules (EditBox, DropDownList etc)
			res += ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMessageID);
			if(res.IsSuccess)
			{
				//open the messagebox
				if(p_sControlId == NullDefault.StringDefault)
				{
					if(null != p_eDelegate)
					{
						res = res + base.OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Error, sMessageCaption, NullDefault.StringDefault, p_eDelegate, CmdShowMessageBox.MessageBoxButton.OK);
					}
					else
					{
						res = res + base.OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Error, sMessageCaption, NullDefault.StringDefault, p_eDelegate, CmdShowMessageBox.MessageBoxButton.OK);
					}
				}
					//set the ValidationMessage
				else if(res.IsSuccess)
				{
					res = res + base.Page.AddCommand(new CmdSetValidationMsg(p_sControlId, sMessage));
				}
				// On failure a FAILEDOperation result is added on top of the underlying one.
				if(!res.IsSuccess)
				{
					res += new Result(this, AppletResultCodes.FAILEDOperation,ResultSeverity.Failure, 
						"Display Message failed in DisplayMessage().");
				}
			}
			else
			{
				res += new Result(this, AppletResultCodes.FAILEDOperation,ResultSeverity.Failure, 
					"Unable to read resource file in DisplayMessage().");
			}
			return res;
		}

		/// <summary>
		/// Validates the user input parameters for transfer balance
		/// </summary>
		/// <param name="p_bValidTargetAccount"></param>
		/// <param name="p_objSourceAccount"></param>
		/// <param name="p_objTargetAccount"></param>
		/// <returns></returns>
		private Result ValidateUserInputs(out bool p_bValidTargetAccount, IAccount p_objSourceAccount, IAccount p_objTargetAccount)
		{
			Result res = Result.Success;
			bool bValidTargetAccount = NullDefault.BoolDefault;
			//source and target accounts cannot be same
			if(null != p_objSourceAccount && null != p_objTargetAccount)
			{
				// The same-account test comes before the status test, so choosing the source
				// account itself always reports AccountsAreSame.
				if(p_objSourceAccount.AccountKey == p_objTargetAccount.AccountKey)
				{
					bValidTargetAccount = false;
					//the source account and target accounts are same
					res += DisplayMessage(m_ACCOUNTSAME, TransferBalanceApplet.m_TOACCOUNTNUMBEREditBox, null);
				}
					//Target Account is active and the address must be same when transferring debit.
				else if (p_objTargetAccount.Status == AccountStatus.Active || p_objTargetAccount.Status == AccountStatus.Inactive)
				{
					bValidTargetAccount = true;
					// if not credit and criteria="PropertyDebitBalance" and target account address is not same as source account address.
					if(p_objSourceAccount.PropertyBasedDebitBalance != NullDefault.DecimalDefault && Converter.StringToBoolean(Converter.CastToString(GetControlValueContaining(TransferBalanceApplet.m_PROPERTYDEBITBALANCECheckBox))))
					{
						if(p_objTargetAccount.Address.AddressKey != p_objSourceAccount.Address.AddressKey)
						{
							bValidTargetAccount = false;
							//the source and target account addresses are not same
							res += DisplayMessage(m_ADDRESSNOTSAME, TransferBalanceApplet.m_PROPERTYDEBITBALANCECheckBox, null);
						}
					}
				}
				else //the target account is not valid
				{
					bValidTargetAccount = false;
					//the account is not active
					res += DisplayMessage(m_ACCOUNTNOTACTIVE, TransferBalanceApplet.m_TOACCOUNTNUMBEREditBox, null);
				}
			}
			else
			{
				res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, 
					"NULL Source Account or Target Account object in the ValidateTargetAccount().");
			}
			// The out flag is assigned once here, so every path defines it. It stays false when
			// either account is null.
			p_bValidTargetAccount = bValidTargetAccount;
			return res;
		}

		/// <summary>
		/// Method determines which view to display on the TransferBalance page
		/// </summary>
		/// <param name="p_objSourceAccount"></param>
		/// <returns></returns>
		private Result RenderTransferBalancePage(IAccount p_objSourceAccount)
		{
			Result res = Result.Success;
			if(null != p_objSourceAccount)
			{
				//no balance enter DISPLAY NO BALANCE AVAILABLE
				if(p_objSourceAccount.CreditBalance == NullDefault.DecimalDefault && p_objSourceAccount.PropertyBasedDebitBalance == NullDefault.DecimalDefault 
					&& p_objSourceAccount.NonPropertyBasedDebitBalance == NullDefault.DecimalDefault)
				{
					// OnCloseMessageBox closes the modal view with "Cancel" once the user
					// dismisses this message.
					res += DisplayMessage(m_NOBALANCE, NullDefault.StringDefault, new EventDelegate(this.OnCloseMessageBox));
				}
					//TRANSFER CREDIT
				else if(p_objSourceAccount.CreditBalance != NullDefault.DecimalDefault)
				{
					res +=  SwapView(GetDecoratedName(TransferBalanceApplet.m_TRANSFERBALANCEUcc), PagePath + m_CREDITBALANCEAscx);
					if (res.IsSuccess)
					{
						res += SetControlsValue(p_objSourceAccount);
					}
				}
					//No credit balance
				else if(p_objSourceAccount.CreditBalance == NullDefault.DecimalDefault)
				{
					// These three debit conditions exclude one another, so at most one SwapView
					// runs: both debit kinds give the combined view, and one kind gives its own
					// view.
					if(p_objSourceAccount.PropertyBasedDebitBalance != NullDefault.DecimalDefault && p_objSourceAccount.NonPropertyBasedDebitBalance != NullDefault.DecimalDefault)
					{
						res += SwapView(GetDecoratedName(TransferBalanceApplet.m_TRANSFERBALANCEUcc), PagePath + m_DEBITBALANCESAscx);
					}
					if(res.IsSuccess && p_objSourceAccount.PropertyBasedDebitBalance != NullDefault.DecimalDefault 
						&& p_objSourceAccount.NonPropertyBasedDebitBalance == NullDefault.DecimalDefault)
					{
						res += SwapView(GetDecoratedName(TransferBalanceApplet.m_TRANSFERBALANCEUcc), PagePath + 
							m_PROPERTYBASEDDEBITBALANCEAscx);
					}
					if(res.IsSuccess && p_objSourceAccount.PropertyBasedDebitBalance == NullDefault.DecimalDefault 
						&& p_objSourceAccount.NonPropertyBasedDebitBalance != NullDefault.DecimalDefault)
					{
						res += SwapView(GetDecoratedName(TransferBalanceApplet.m_TRANSFERBALANCEUcc), PagePath + 
							m_NONPROPERTYBASEDDEBITBALANCEAscx);
					}

					//set the control values
					if(res.IsSuccess)
					{
						res += SetControlsValue(p_objSourceAccount);
					}
				}
			}
			else//Account object is null
			{
				res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL Account object in the RenderTransferBalancePage().");
			}
			return res;
		}

		/// <summary>
		/// Close the page from Message box for when there is no balance in NONE of the source account values.
		/// </summary>
		/// <param name="objParams"></param>
		/// <returns></returns>
		public Result OnCloseMessageBox(params object[] objParams)
		{
			Result res = Result.Success;
			res += base.CloseModalView(true, "Cancel");
			return res;
		}

		/// <summary>
		/// Sets the control values on the TransferBalance screen
		/// </summary>
		/// <param name="p_objSourceAccount"></param>
		/// <returns></returns>
		private Result SetControlsValue(IAccount p_objSourceAccount)
		{
			Result res = Result.Success;
			if(null != p_objSourceAccount)
			{
				Label objLblFrmAccNum = FindControl(this.GetDecoratedName(m_TRANSFERFROMACCOUNTNUMBERLabel)) as Label;
				if(null != objLblFrmAccNum)
				{
					// Text is appended to whatever the control already holds, so the markup text
					// acts as a prefix. Amounts use the "C" currency format of the current
					// culture.
					objLblFrmAccNum.Text = objLblFrmAccNum.Text + p_objSourceAccount.Number;
				}
				Label objLblCreditBalance = FindControl(TransferBalanceApplet.m_CREDITBALANCELabel) as Label;
				if(null != objLblCreditBalance)
				{
					objLblCreditBalance.Text = objLblCreditBalance.Text + p_objSourceAccount.CreditBalance.ToString("C");
				}
				EditBox objEbAccNum = FindControl(TransferBalanceApplet.m_TOACCOUNTNUMBEREditBox) as EditBox;
				if(null != objEbAccNum)
				{
					// Clears the to-account number so a new target must be entered after each
					// render.
					res += SetControlValueContaining(TransferBalanceApplet.m_TOACCOUNTNUMBEREditBox,  NullDefault.StringDefault);
				}
				CheckBox cbPropDebitBalance = FindControl(m_PROPERTYDEBITBALANCECheckBox) as CheckBox;
				if(null != cbPropDebitBalance)
				{
					cbPropDebitBalance.Text = cbPropDebitBalance.Text + p_objSourceAccount.PropertyBasedDebitBalance.ToString("C");
				}
				CheckBox cbNonPropDebitBalance = FindControl(TransferBalanceApplet.m_NONPROPERTYDEBITBALANCECheckBox) as CheckBox;
				if(null != cbNonPropDebitBalance)
				{
					cbNonPropDebitBalance.Text = cbNonPropDebitBalance.Text + p_objSourceAccount.NonPropertyBasedDebitBalance.ToString("C");
				}
			}
			else//Account object is null
			{
				res += new Result(this, AppletResultCodes.NULLComponent,ResultSeverity.Failure, "NULL Account object in the SetControlsValue().");
			}
			return res;
		}

		/// <summary>
		/// Sets the status indicating that which transfer balance option to display.
		/// </summary>
		/// <param name="p_objSourceAccount"></param>
		/// <param name="p_bIsCredit"></param>
		/// <param name="p_bIsPropertyBased"></param>
		/// <param name="p_bIsNonPropertyBased"></param>
		/// <returns></returns>
		private Result SetStatus(IAccount p_objSourceAccount, out bool p_bIsCredit, out bool p_bIsPropertyBased, out bool p_bIsNonPropertyBased)
		{
			Result res = Result.Success;
			bool bIsCredit = NullDefault.BoolDefault;
			bool bIsPropertyBased = NullDefault.BoolDefault;
			bool bIsNonPropertyBased = NullDefault.BoolDefault;
			// A credit balance that differs from the default is always selected, with no checkbox
			// involved. Each debit option needs both a non-default balance and its checkbox
			// checked. Example: default credit, a property debit balance with its box unchecked,
			// and a default non-property balance give all three false, which leads to the
			// NoOptionSelected message.
			if(p_objSourceAccount.CreditBalance != NullDefault.DecimalDefault)
			{
				bIsCredit = true;
			}
			if(p_objSourceAccount.PropertyBasedDebitBalance != NullDefault.DecimalDefault 
				&& Converter.StringToBoolean(Converter.CastToString(GetControlValueContaining(TransferBalanceApplet.m_PROPERTYDEBITBALANCECheckBox))))
			{
				bIsPropertyBased = true;
			}
			if(p_objSourceAccount.NonPropertyBasedDebitBalance != NullDefault.DecimalDefault 
				&& Converter.StringToBoolean(Converter.CastToString(GetControlValueContaining(TransferBalanceApplet.m_NONPROPERTYDEBITBALANCECheckBox))))
			{
				bIsNonPropertyBased = true;
			}
			p_bIsCredit = bIsCredit;
			p_bIsPropertyBased = bIsPropertyBased;
			p_bIsNonPropertyBased = bIsNonPropertyBased;
			return res;
		}
		#endregion
	}
}
