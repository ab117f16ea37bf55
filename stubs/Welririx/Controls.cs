// Stand-in for the Welririx framework (Welririx.UI.Web.Controls): controls, commands to the page, and grid state.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	public class Label : System.Web.UI.WebControls.Label
	{
	}

	public class CheckBox : System.Web.UI.WebControls.CheckBox
	{
	}

	public class GroupArea : Panel
	{
	}

	public class NavigationBar : Panel
	{
	}

	public class UserControlContainer : PlaceHolder
	{
	}

	/// <summary>
	/// A button that calls the applet's handler named in Handler.
	/// </summary>
	public class Button : System.Web.UI.WebControls.Button
	{
		/// <summary>
		/// Name of the applet's handler.
		/// </summary>
		public string Handler { get; set; }

		/// <summary>
		/// Calls the handler.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			((Page)Page).RunHandler(Handler, ID);
		}
	}

	/// <summary>
	/// A text box, bound to a component's property, with a popup button that calls the applet's PopupHandler.
	/// </summary>
	public class EditBox : TextBox, IPostBackEventHandler
	{
		private const string m_POPUP = "$popup";

		/// <summary>
		/// The component's internal ID and property that the box shows, such as TargetAccount.Number.
		/// </summary>
		public string Binding { get; set; }

		/// <summary>
		/// True when the box must not be empty.
		/// </summary>
		public bool Required { get; set; }

		/// <summary>
		/// Name of the applet's handler for the popup button; no button without it.
		/// </summary>
		public string PopupHandler { get; set; }

		/// <summary>
		/// Asks for the popup's event when its button was clicked.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if(null != Page.Request.Form[UniqueID + m_POPUP])
				Page.RegisterRequiresRaiseEvent(this);
		}

		/// <summary>
		/// Calls the popup handler, with the box as the source of the event.
		/// </summary>
		public void RaisePostBackEvent(string p_sArgument)
		{
			((Page)Page).RunHandler(PopupHandler, ID);
		}

		/// <summary>
		/// Renders the box and its popup button.
		/// </summary>
		protected override void Render(HtmlTextWriter p_objWriter)
		{
			base.Render(p_objWriter);
			if(null != PopupHandler)
				p_objWriter.Write("<input type=\"submit\" name=\"" + UniqueID + m_POPUP + "\" value=\"...\" />");
		}
	}

	/// <summary>
	/// A command that the applet sends to the page that renders next.
	/// </summary>
	public abstract class Command
	{
		/// <summary>
		/// Carries out the command on the page.
		/// </summary>
		internal abstract void Execute(Page p_objPage);
	}

	/// <summary>
	/// Puts a validation message beside a control, named plainly or decorated.
	/// </summary>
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

	/// <summary>
	/// Shows a message box; its buttons call the delegate.
	/// </summary>
	public class CmdShowMessageBox : Command
	{
		public enum MessageBoxType
		{
			Error
		}

		public enum MessageBoxButton
		{
			OK
		}

		private readonly string m_sMessage;
		private readonly string m_sCaption;
		private readonly MessageBoxButton[] m_eButtons;
		internal readonly EventDelegate m_objDelegate;

		public CmdShowMessageBox(string p_sMessage, MessageBoxType p_eType, string p_sCaption, EventDelegate p_objDelegate, params MessageBoxButton[] p_eButtons)
		{
			m_sMessage = p_sMessage;
			m_sCaption = p_sCaption;
			m_objDelegate = p_objDelegate;
			m_eButtons = p_eButtons;
		}

		/// <summary>
		/// Adds the box at the end of the form, where it changes no other control's view state, shown on top.
		/// </summary>
		internal override void Execute(Page p_objPage)
		{
			string sHtml = "<div class=\"messagebox\" style=\"position:absolute;top:2em;left:2em;padding:1em;border:2px solid;background:#fff\"><b>"
				+ HttpUtility.HtmlEncode(m_sCaption) + "</b><p>" + HttpUtility.HtmlEncode(m_sMessage) + "</p>";
			foreach(MessageBoxButton eButton in m_eButtons)
				sHtml += "<input type=\"submit\" name=\"" + Page.m_MESSAGEBOXButton + "\" value=\"" + eButton + "\" />";
			p_objPage.Form.Controls.Add(new LiteralControl(sHtml + "</div>"));
			p_objPage.m_lstMessageBoxes.Add(this);
		}
	}

	/// <summary>
	/// The rows chosen in a grid; each row's cells by column index and by column name.
	/// </summary>
	public class GridState
	{
		/// <summary>
		/// The chosen rows.
		/// </summary>
		public readonly List<GridRow> SelectedRows = new List<GridRow>();

		/// <summary>
		/// The state of a grid whose chosen row is p_objRow.
		/// </summary>
		public GridState(DataRow p_objRow)
		{
			GridRow objRow = new GridRow();
			foreach(DataColumn objColumn in p_objRow.Table.Columns)
				objRow.Cells[objColumn.Ordinal] = objRow.Cells[objColumn.ColumnName] = new GridCell { Value = p_objRow[objColumn] };
			SelectedRows.Add(objRow);
		}

		public class GridRow
		{
			/// <summary>
			/// The cells by column index and by column name.
			/// </summary>
			public readonly Dictionary<object, GridCell> Cells = new Dictionary<object, GridCell>();
		}

		public class GridCell
		{
			public object Value;
		}
	}
}
