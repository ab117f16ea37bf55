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
	public delegate Result EventDelegate(params object[] p_objParams);
}

namespace Welririx.UI.Web
{
	/// <summary>The control that raised the event being handled.</summary>
	public class VisualContext
	{
		public string SourceID;
	}

	/// <summary>Runs one view: its components, its page and the commands it sends to that page.</summary>
	public abstract class ChildVisualApplet
	{
		internal const string m_APPLETParameter = "applet";
		private const string m_REQUIRED = "A value is required.";

		internal readonly string m_sID = Guid.NewGuid().ToString("N");
		internal string m_sTitle;
		protected readonly ComponentList CompList = new ComponentList();
		protected readonly VisualContext VContext = new VisualContext();
		private readonly List<Action> m_lstControlValues = new List<Action>();
		private string m_sViewContainer;
		private string m_sView;
		private string m_sOpenerUrl;
		private EventDelegate m_objCaller;

		protected abstract string PageUrl { get; }

		/// <summary>Components/Scripts/ and the last part of the namespace.</summary>
		protected string PagePath
		{
			get { return "~/Components/Scripts/" + GetType().Namespace.Substring(GetType().Namespace.LastIndexOf('.') + 1); }
		}

		/// <summary>Stands in for the sign-in: the CurrentUser setting of Web.config.</summary>
		protected static string CurrentUser
		{
			get { return WebConfigurationManager.AppSettings["CurrentUser"]; }
		}

		protected Page Page
		{
			get { return HttpContext.Current.Handler as Page; }
		}

		protected object NewComponent(string p_sMoniker, string p_sUser)
		{
			return ServerApplication.NewComponent(p_sMoniker, p_sUser);
		}

		protected string GetDecoratedName(string p_sName)
		{
			return GetType().Name + "$" + p_sName;
		}

		/// <summary>Creates the applet, keeps it in the session and calls its InitView; p_objCaller gets what it hands back.</summary>
		public static Result CallChildApplet(string p_sMoniker, EventDelegate p_objCaller, params object[] p_objArgs)
		{
			Result res = Result.Success;
			ChildVisualApplet objApplet = (ChildVisualApplet)Activator.CreateInstance(ServerApplication.FindType(p_sMoniker));
			objApplet.m_objCaller = p_objCaller;
			HttpContext.Current.Session[objApplet.m_sID] = objApplet;
			res += objApplet.SetDefaultValues();
			if(res.IsSuccess)
				res += (Result)objApplet.GetType().InvokeMember("InitView", BindingFlags.InvokeMethod, null, objApplet, p_objArgs);
			return res;
		}

		protected internal virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		/// <summary>On the page's first load: bound edit boxes show their component's property.</summary>
		protected internal virtual Result InitialLoad()
		{
			Result res = Result.Success;
			MapBoundControls(false);
			return res;
		}

		protected internal virtual void CleanUpStateSettings()
		{
			HttpContext.Current.Session.Remove(m_sID);
		}

		/// <summary>Opens the applet's view; it returns to the opener when it closes.</summary>
		protected Result OpenModalWindow(string p_sUrl, int p_iWidth, int p_iHeight, string p_sTitle)
		{
			Result res = Result.Success;
			m_sTitle = p_sTitle;
			m_sOpenerUrl = HttpContext.Current.Request.RawUrl;
			HttpContext.Current.Response.Redirect(p_sUrl + "?" + m_APPLETParameter + "=" + m_sID, false);
			return res;
		}

		/// <summary>Returns to the opener (always afresh) and hands the values to the caller.</summary>
		protected Result CloseModalView(bool p_bRefresh, params object[] p_objValues)
		{
			Result res = Result.Success;
			CleanUpStateSettings();
			HttpContext.Current.Response.Redirect(m_sOpenerUrl, false);
			if(null != m_objCaller)
				res += m_objCaller(p_objValues);
			return res;
		}

		public Result OnCancelClick()
		{
			return CloseModalView(false);
		}

		/// <summary>Shows the user control in the container, now and on every later request.</summary>
		protected Result SwapView(string p_sContainer, string p_sView)
		{
			Result res = Result.Success;
			m_sViewContainer = p_sContainer;
			m_sView = p_sView;
			LoadView();
			return res;
		}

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

		protected Control FindControl(string p_sName)
		{
			return Page.FindByName(p_sName, false);
		}

		/// <summary>A check box's Checked, else the text.</summary>
		protected object GetControlValue(string p_sName)
		{
			return ValueOf(Page.FindByName(p_sName, false));
		}

		protected object GetControlValueContaining(string p_sName)
		{
			return ValueOf(Page.FindByName(p_sName, true));
		}

		private static object ValueOf(Control p_objControl)
		{
			CheckBox objCheckBox = p_objControl as CheckBox;
			ITextControl objText = p_objControl as ITextControl;
			return null != objCheckBox ? (object)objCheckBox.Checked : null != objText ? objText.Text : null;
		}

		/// <summary>Sets the text, or when the applet's page is next shown.</summary>
		protected Result SetControlValue(string p_sName, object p_objValue)
		{
			return SetControlValue(p_sName, false, p_objValue);
		}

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

		internal void ApplyControlValues()
		{
			foreach(Action objSetValue in m_lstControlValues)
				objSetValue();
			m_lstControlValues.Clear();
		}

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

		/// <summary>Calls the handler once the bound values reach their components.</summary>
		internal Result RunHandler(string p_sHandler, string p_sSourceID)
		{
			VContext.SourceID = p_sSourceID;
			MapBoundControls(true);
			return (Result)GetType().GetMethod(p_sHandler).Invoke(this, null);
		}

		/// <summary>Puts a validation message beside each empty required edit box.</summary>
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

		protected Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_eType)
		{
			return OpenMessageBox(p_sMessage, p_eType, NullDefault.StringDefault, NullDefault.StringDefault, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		protected Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_eType, EventDelegate p_objDelegate, CmdShowMessageBox.MessageBoxButton[] p_eButtons)
		{
			return OpenMessageBox(p_sMessage, p_eType, NullDefault.StringDefault, NullDefault.StringDefault, p_objDelegate, p_eButtons);
		}

		/// <summary>A click on a button calls the delegate. The stand-in does not show p_sDetail.</summary>
		protected Result OpenMessageBox(string p_sMessage, CmdShowMessageBox.MessageBoxType p_eType, string p_sCaption, string p_sDetail, EventDelegate p_objDelegate, params CmdShowMessageBox.MessageBoxButton[] p_eButtons)
		{
			return Page.AddCommand(new CmdShowMessageBox(p_sMessage, p_eType, p_sCaption, p_objDelegate, p_eButtons));
		}

		protected string LoadLocalString(string p_sKey, params object[] p_objArgs)
		{
			return string.Format(ServerApplication.Strings.LoadLocalString(p_sKey, this), p_objArgs);
		}
	}
}
