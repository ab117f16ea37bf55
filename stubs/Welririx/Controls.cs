// Stand-in for the Welririx framework (Welririx.UI.Web.Controls): controls, commands to the page, grid state.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	public class Label : System.Web.UI.WebControls.Label { }
	public class CheckBox : System.Web.UI.WebControls.CheckBox { }
	public class GroupArea : Panel { }
	public class NavigationBar : Panel { }
	public class UserControlContainer : PlaceHolder { }

	public class Button : System.Web.UI.WebControls.Button
	{
		public string Handler { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			((Page)Page).ShowResult(((Page)Page).Applet.RunHandler(Handler, ID));
		}
	}

	/// <summary>A text box bound to a component's property (e.g. TargetAccount.Number), with a popup button.</summary>
	public class EditBox : TextBox, IPostBackEventHandler
	{
		private const string m_POPUP = "$popup";

		public string Binding { get; set; }
		public bool Required { get; set; }
		public string PopupHandler { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if(null != Page.Request.Form[UniqueID + m_POPUP])
				Page.RegisterRequiresRaiseEvent(this);
		}

		public void RaisePostBackEvent(string p_sArgument)
		{
			((Page)Page).ShowResult(((Page)Page).Applet.RunHandler(PopupHandler, ID));
		}

		protected override void Render(HtmlTextWriter p_objWriter)
		{
			base.Render(p_objWriter);
			if(null != PopupHandler)
				p_objWriter.Write("<input type=\"submit\" name=\"" + UniqueID + m_POPUP + "\" value=\"...\" />");
		}
	}

	public abstract class Command
	{
		internal abstract void Execute(Page p_objPage);
	}

	public class CmdSetValidationMsg : Command
	{
		private readonly string m_sControlID;
		private readonly string m_sMessage;

		public CmdSetValidationMsg(string p_sControlID, string p_sMessage)
		{
			m_sControlID = p_sControlID;
			m_sMessage = p_sMessage;
		}

		internal override void Execute(Page p_objPage)
		{
			Control objControl = p_objPage.FindByName(m_sControlID, false);
			if(null != objControl)
				p_objPage.SetValidationMsg(objControl, m_sMessage);
		}
	}

	public class CmdShowMessageBox : Command
	{
		public enum MessageBoxType { Error }
		public enum MessageBoxButton { OK }

		private readonly string m_sMessage;
		private readonly MessageBoxButton[] m_eButtons;
		internal readonly EventDelegate m_objDelegate;

		public CmdShowMessageBox(string p_sMessage, MessageBoxType p_eType, string p_sCaption, EventDelegate p_objDelegate, params MessageBoxButton[] p_eButtons)
		{
			m_sMessage = p_sMessage;
			m_objDelegate = p_objDelegate;
			m_eButtons = p_eButtons;
		}

		/// <summary>Adds the box at the end of the form, where it shifts no control's view state.</summary>
		internal override void Execute(Page p_objPage)
		{
			string sHtml = "<div class=\"messagebox\"><p>" + HttpUtility.HtmlEncode(m_sMessage) + "</p>";
			foreach(MessageBoxButton eButton in m_eButtons)
				sHtml += "<input type=\"submit\" name=\"" + Page.m_MESSAGEBOXButton + "\" value=\"" + eButton + "\" />";
			p_objPage.Form.Controls.Add(new LiteralControl(sHtml + "</div>"));
			p_objPage.m_lstMessageBoxes.Add(this);
		}
	}

	/// <summary>The rows chosen in a grid, with cells by column index and name.</summary>
	public class GridState
	{
		public readonly List<GridRow> SelectedRows = new List<GridRow>();

		public GridState(DataRow p_objRow)
		{
			GridRow objRow = new GridRow();
			foreach(DataColumn objColumn in p_objRow.Table.Columns)
				objRow.Cells[objColumn.Ordinal] = objRow.Cells[objColumn.ColumnName] = new GridCell { Value = p_objRow[objColumn] };
			SelectedRows.Add(objRow);
		}

		public class GridRow
		{
			public readonly Dictionary<object, GridCell> Cells = new Dictionary<object, GridCell>();
		}

		public class GridCell
		{
			public object Value;
		}
	}
}
