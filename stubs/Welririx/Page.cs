// Stand-in for the Welririx framework (Welririx.UI.Web.Controls): the page that shows an applet's view and commands.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>Shows the view of the applet that its URL names, runs its handlers and shows the queued commands.</summary>
	public class Page : System.Web.UI.Page
	{
		private const string m_COMMANDS = "Welririx.Commands";
		private const string m_MESSAGEBOXES = "Welririx.MessageBoxes";
		internal const string m_MESSAGEBOXButton = "MessageBoxButton";

		internal List<CmdShowMessageBox> m_lstMessageBoxes;
		private readonly Dictionary<Control, string> m_dicValidationMsgs = new Dictionary<Control, string>();

		public ChildVisualApplet Applet { get; private set; }

		/// <summary>Queues a command for the next page rendered.</summary>
		public Result AddCommand(Command p_objCommand)
		{
			Result res = Result.Success;
			List<Command> lstCommands = Session[m_COMMANDS] as List<Command> ?? new List<Command>();
			lstCommands.Add(p_objCommand);
			Session[m_COMMANDS] = lstCommands;
			return res;
		}

		public void ShowResult(Result p_res)
		{
			if(!p_res.IsSuccess)
				AddCommand(new CmdShowMessageBox(p_res.Message, CmdShowMessageBox.MessageBoxType.Error, NullDefault.StringDefault, null, CmdShowMessageBox.MessageBoxButton.OK));
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Applet = Session[Request.QueryString[ChildVisualApplet.m_APPLETParameter] ?? NullDefault.StringDefault] as ChildVisualApplet;
			if(null != Applet)
				Applet.LoadView();
		}

		/// <summary>Fills the view on a first load; a message box button calls the shown boxes' delegates.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string sButton = Request.Form[m_MESSAGEBOXButton];
			List<CmdShowMessageBox> lstShown = Session[m_MESSAGEBOXES] as List<CmdShowMessageBox>;
			if(!IsPostBack && null != Applet)
			{
				ShowResult(Applet.InitialLoad());
			}
			else if(null != sButton && null != lstShown)
			{
				foreach(CmdShowMessageBox objBox in lstShown)
					if(null != objBox.m_objDelegate)
						ShowResult(objBox.m_objDelegate(sButton));
			}
		}

		/// <summary>Unless redirected: sets the waiting values and title, and runs the queued commands.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if(null == Response.RedirectLocation)
			{
				if(null != Applet)
				{
					Applet.ApplyControlValues();
					Title = Applet.m_sTitle;
				}
				List<Command> lstCommands = Session[m_COMMANDS] as List<Command> ?? new List<Command>();
				Session.Remove(m_COMMANDS);
				m_lstMessageBoxes = new List<CmdShowMessageBox>();
				Session[m_MESSAGEBOXES] = m_lstMessageBoxes;
				foreach(Command objCommand in lstCommands)
					objCommand.Execute(this);
			}
		}

		internal static IEnumerable<Control> Descendants(Control p_objRoot)
		{
			foreach(Control objChild in p_objRoot.Controls)
			{
				yield return objChild;
				foreach(Control objDescendant in Descendants(objChild))
					yield return objDescendant;
			}
		}

		/// <summary>The first control whose ID is the name, plain or decorated, or contains it.</summary>
		internal Control FindByName(string p_sName, bool p_bContaining)
		{
			string sID = p_sName.Substring(p_sName.LastIndexOf('$') + 1);
			Control objFound = null;
			foreach(Control objControl in Descendants(this))
				if(null == objFound && null != objControl.ID && (objControl.ID == sID || p_bContaining && objControl.ID.Contains(sID)))
					objFound = objControl;
			return objFound;
		}

		internal void SetValidationMsg(Control p_objControl, string p_sMessage)
		{
			m_dicValidationMsgs[p_objControl] = p_sMessage;
			p_objControl.Parent.SetRenderMethodDelegate(RenderWithValidationMsgs);
		}

		private void RenderWithValidationMsgs(HtmlTextWriter p_objWriter, Control p_objParent)
		{
			foreach(Control objChild in p_objParent.Controls)
			{
				objChild.RenderControl(p_objWriter);
				string sMessage;
				if(m_dicValidationMsgs.TryGetValue(objChild, out sMessage))
					p_objWriter.Write("<span class=\"validation\">" + HttpUtility.HtmlEncode(sMessage) + "</span>");
			}
		}
	}
}
