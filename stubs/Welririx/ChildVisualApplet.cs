// Stand-in for the Welririx framework (Welririx.UI.Web): the applet that runs a view; it lives in the ASP.NET session.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Page = Welririx.UI.Web.Controls.Page;

namespace Welririx.UI.Web.Events
{
	/// <summary>
	/// A handler called back with values, such as the row chosen in a popup.
	/// </summary>
	public delegate Result EventDelegate(params object[] p_objParams);
}

namespace Welririx.UI.Web
{
	/// <summary>
	/// The context of the event being handled.
	/// </summary>
	public class VisualContext
	{
		/// <summary>
		/// ID of the control that raised the event.
		/// </summary>
		public string SourceID;
	}

	/// <summary>
	/// Runs one view: its components, its page and the commands it sends to that page.
	/// </summary>
	public abstract class ChildVisualApplet
	{
		internal const string m_APPLETParameter = "applet";
		private const string m_CURRENTUSERSetting = "CurrentUser";
		private const string m_REQUIRED = "A value is required.";

		internal readonly string m_sID = Guid.NewGuid().ToString("N");
		internal string m_sTitle;
		private readonly ComponentList m_objCompList = new ComponentList();
		private readonly VisualContext m_objVContext = new VisualContext();
		private readonly List<Action> m_lstControlValues = new List<Action>();
		private string m_sViewContainer;
		private string m_sView;
		private string m_sOpenerUrl;
		private EventDelegate m_objCaller;

		/// <summary>
		/// URL of the applet's page.
		/// </summary>
		protected abstract string PageUrl { get; }

		/// <summary>
		/// Folder of the applet's pages and views: Components/Scripts/ and the last part of its namespace.
		/// </summary>
		protected string PagePath
		{
			get { return "~/Components/Scripts/" + GetType().Namespace.Substring(GetType().Namespace.LastIndexOf('.') + 1); }
		}

		/// <summary>
		/// The signed-in user: the CurrentUser setting of Web.config stands in for the sign-in.
		/// </summary>
		protected static string CurrentUser
		{
			get { return WebConfigurationManager.AppSettings[m_CURRENTUSERSetting]; }
		}

		/// <summary>
		/// The applet's components.
		/// </summary>
		protected ComponentList CompList
		{
			get { return m_objCompList; }
		}

		/// <summary>
		/// The context of the event being handled.
		/// </summary>
		protected VisualContext VContext
		{
			get { return m_objVContext; }
		}

		/// <summary>
		/// The page of the request being served.
		/// </summary>
		protected Page Page
		{
			get { return HttpContext.Current.Handler as Page; }
		}

		/// <summary>
		/// Creates a component by moniker.
		/// </summary>
		protected object NewComponent(string p_sMoniker, string p_sUser)
		{
			return ServerApplication.NewComponent(p_sMoniker, p_sUser);
		}

		/// <summary>
		/// The name of a control as the applet decorates it.
		/// </summary>
		protected string GetDecoratedName(string p_sName)
		{
			return GetType().Name + "$" + p_sName;
		}

		/// <summary>
		/// Creates the applet by moniker, keeps it in the session and calls its InitView with the arguments;
		/// p_objCaller gets the values that the applet's view hands back when it closes.
		/// </summary>
		public static Result CallChildApplet(string p_sMoniker, EventDelegate p_objCaller, params object[] p_objArgs)
		{
			Result res = Result.Success;
			ChildVisualApplet objApplet = (ChildVisualApplet)Activator.CreateInstance(ServerApplication.FindType(p_sMoniker));
			objApplet.m_objCaller = p_objCaller;
			HttpContext.Current.Session[objApplet.m_sID] = objApplet;
			res += objApplet.SetDefaultValues();
			if(res.IsSuccess)
				res += (Result)objApplet.GetType().InvokeMember("InitView", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, objApplet, p_objArgs);
			return res;
		}

		/// <summary>
		/// Sets up the applet's components when it is created.
		/// </summary>
		protected internal virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		/// <summary>
		/// Fills the view when its page first loads: bound edit boxes show their component's property.
		/// </summary>
		protected internal virtual Result InitialLoad()
		{
			Result res = Result.Success;
			MapBoundControls(false);
			return res;
		}

		/// <summary>
		/// Forgets the applet when its view closes.
		/// </summary>
		protected internal virtual void CleanUpStateSettings()
		{
			HttpContext.Current.Session.Remove(m_sID);
		}

		/// <summary>
		/// Opens the page as the applet's modal view, titled p_sTitle; the page that opens it is shown again when it closes.
		/// </summary>
		protected Result OpenModalWindow(string p_sUrl, int p_iWidth, int p_iHeight, string p_sTitle)
		{
			Result res = Result.Success;
			m_sTitle = p_sTitle;
			m_sOpenerUrl = HttpContext.Current.Request.RawUrl;
			HttpContext.Current.Response.Redirect(p_sUrl + "?" + m_APPLETParameter + "=" + m_sID, false);
			return res;
		}

		/// <summary>
		/// Closes the view, returns to the page that opened it and hands the values to the caller.
		/// The stand-in always shows the opener afresh, whatever p_bRefresh says.
		/// </summary>
		protected Result CloseModalView(bool p_bRefresh, params object[] p_objValues)
		{
			Result res = Result.Success;
			CleanUpStateSettings();
			HttpContext.Current.Response.Redirect(m_sOpenerUrl, false);
			if(null != m_objCaller)
				res += m_objCaller(p_objValues);
			return res;
		}

		/// <summary>
		/// Closes the view without handing anything back: the Cancel button.
		/// </summary>
		public Result OnCancelClick()
		{
			return CloseModalView(false);
		}

		/// <summary>
		/// Shows the user control p_sView in the container, now and on every later request.
		/// </summary>
		protected Result SwapView(string p_sContainer, string p_sView)
		{
			Result res = Result.Success;
			m_sViewContainer = p_sContainer;
			m_sView = p_sView;
			LoadView();
			return res;
		}

		/// <summary>
		/// Loads the swapped user control into its container on the page.
		/// </summary>
		internal void LoadView()
		{
			Control objContainer = null == m_sView ? null : Page.FindByName(m_sViewContainer, false);
			if(null != objContainer)
			{
				Control objView = Page.LoadControl(m_sView);
				objView.ID = "view";
				objContainer.Controls.Clear();
				objContainer.Controls.Add(objView);
			}
		}

		/// <summary>
		/// The control with the plain or decorated name.
		/// </summary>
		protected Control FindControl(string p_sName)
		{
			return Page.FindByName(p_sName, false);
		}

		/// <summary>
		/// The value of the control with the plain or decorated name: a check box's Checked, else its text.
		/// </summary>
		protected object GetControlValue(string p_sName)
		{
			return ValueOf(Page.FindByName(p_sName, false));
		}

		/// <summary>
		/// The value of the control whose ID contains the name.
		/// </summary>
		protected object GetControlValueContaining(string p_sName)
		{
			return ValueOf(Page.FindByName(p_sName, true));
		}

		private static object ValueOf(Control p_objControl)
		{
			System.Web.UI.WebControls.CheckBox objCheckBox = p_objControl as System.Web.UI.WebControls.CheckBox;
			ITextControl objText = p_objControl as ITextControl;
			return null != objCheckBox ? (object)objCheckBox.Checked : null != objText ? objText.Text : null;
		}

		/// <summary>
		/// Sets the text of the control with the plain or decorated name; while the applet's page is not shown, when it is.
		/// </summary>
		protected Result SetControlValue(string p_sName, object p_objValue)
		{
			return SetControlValue(p_sName, false, p_objValue);
		}

		/// <summary>
		/// Sets the text of the control whose ID contains the name; while the applet's page is not shown, when it is.
		/// </summary>
		protected Result SetControlValueContaining(string p_sName, object p_objValue)
		{
			return SetControlValue(p_sName, true, p_objValue);
		}

		private Result SetControlValue(string p_sName, bool p_bContaining, object p_objValue)
		{
			Result res = Result.Success;
			Action objSetValue = delegate
			{
				ITextControl objText = Page.FindByName(p_sName, p_bContaining) as ITextControl;
				if(null != objText)
					objText.Text = Converter.CastToString(p_objValue);
			};
			if(this == Page.Applet)
				objSetValue();
			else
				m_lstControlValues.Add(objSetValue);
			return res;
		}

		/// <summary>
		/// Sets the control values that wait for the applet's page, after its view is filled.
		/// </summary>
		internal void ApplyControlValues()
		{
			foreach(Action objSetValue in m_lstControlValues)
				objSetValue();
			m_lstControlValues.Clear();
		}

		/// <summary>
		/// Copies each bound edit box's text into its component's property, or the property into the box.
		/// </summary>
		private void MapBoundControls(bool p_bIntoComponents)
		{
			foreach(Control objControl in Page.Descendants(Page))
			{
				EditBox objBox = objControl as EditBox;
				if(null != objBox && null != objBox.Binding)
				{
					string[] sBinding = objBox.Binding.Split('.');
					object objComponent = CompList.GetByID(sBinding[0]);
					PropertyInfo objProperty = null;
					foreach(Type objInterface in objComponent.GetType().GetInterfaces())
						objProperty = objProperty ?? objInterface.GetProperty(sBinding[1]);
					if(p_bIntoComponents)
						objProperty.SetValue(objComponent, objBox.Text, null);
					else
						objBox.Text = Converter.CastToString(objProperty.GetValue(objComponent, null));
				}
			}
		}

		/// <summary>
		/// Calls the named handler for the control p_sSourceID, after the bound values reach their components.
		/// </summary>
		internal Result RunHandler(string p_sHandler, string p_sSourceID)
		{
			VContext.SourceID = p_sSourceID;
			MapBoundControls(true);
			return (Result)GetType().GetMethod(p_sHandler).Invoke(this, null);
		}

		/// <summary>
		/// Puts a validation message beside each required edit box that is empty; true when there is none.
		/// </summary>
		protected bool ValidatePageControls()
		{
			bool bValid = true;
			foreach(Control objControl in Page.Descendants(Page))
			{
				EditBox objBox = objControl as EditBox;
				if(null != objBox && objBox.Required && objBox.Text.Trim().Length == 0)
				{
					bValid = false;
					Page.AddCommand(new CmdSetValidationMsg(objBox.ID, m_REQUIRED));
				}
			}
			return bValid;
		}

		/// <summary>
		/// Shows a message box with an OK button.
		/// </summary>
		protected Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_eType)
		{
			return OpenMessageBox(p_sMessage, p_eType, NullDefault.StringDefault, NullDefault.StringDefault, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		/// <summary>
		/// Shows a message box with the buttons; the delegate is called when one is clicked.
		/// </summary>
		protected Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_eType, EventDelegate p_objDelegate, CmdShowMessageBox.MessageBoxButton[] p_eButtons)
		{
			return OpenMessageBox(p_sMessage, p_eType, NullDefault.StringDefault, NullDefault.StringDefault, p_objDelegate, p_eButtons);
		}

		/// <summary>
		/// Shows a message box with a caption and the buttons; the delegate is called when one is clicked.
		/// The stand-in does not show p_sDetail.
		/// </summary>
		protected Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_eType, string p_sCaption, string p_sDetail, EventDelegate p_objDelegate, params CmdShowMessageBox.MessageBoxButton[] p_eButtons)
		{
			return Page.AddCommand(new CmdShowMessageBox(p_sMessage, p_eType, p_sCaption, p_objDelegate, p_eButtons));
		}

		/// <summary>
		/// The applet's string for the key, with the arguments put in.
		/// </summary>
		protected string LoadLocalString(string p_sKey, params object[] p_objArgs)
		{
			return string.Format(ServerApplication.Strings.LoadLocalString(p_sKey, this), p_objArgs);
		}
	}
}
