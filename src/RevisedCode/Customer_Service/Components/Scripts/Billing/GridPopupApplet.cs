/*
 * Serves as the base for grid popups. A subclass calls OpenPopup with a table, which stores it and
 * opens GridPopup.aspx in a modal window. InitialLoad binds the stored table to gvRows, and
 * OnRowSelect closes the modal with the chosen row. OpenPopup has to come first, because both
 * later steps read the stored table.
 */
using System.Data;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>Lists rows on GridPopup.aspx and hands the chosen one back to the caller as a GridState.</summary>
	public abstract class GridPopupApplet : ChildVisualApplet
	{
		private const string m_PAGE = "/GridPopup.aspx";
		private const string m_ROWSGridView = "gvRows";
		private const int m_WIDTH = 400;
		private const int m_HEIGHT = 300;

		private DataTable m_objRows;

		protected override string PageUrl
		{
			get { return PagePath + m_PAGE; }
		}

		protected Result OpenPopup(DataTable p_objRows, string p_sTitle)
		{
			Result res = Result.Success;
			// Kept on the applet, so the page load and the row selection later work on this same
			// table.
			m_objRows = p_objRows;
			res += OpenModalWindow(PageUrl, m_WIDTH, m_HEIGHT, p_sTitle);
			return res;
		}

		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			GridView objGrid = (GridView)FindControl(m_ROWSGridView);
			objGrid.DataSource = m_objRows;
			objGrid.DataBind();
			// The grid is bound before the base load runs.
			res += base.InitialLoad();
			return res;
		}

		public Result OnRowSelect(int p_iRow)
		{
			Result res = Result.Success;
			// p_iRow indexes the stored table directly; an index outside its rows throws.
			res += CloseModalView(true, new GridState(m_objRows.Rows[p_iRow]));
			return res;
		}
	}
}
