using System;
using System.Data;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// A popup that lists rows on GridPopup.aspx and hands the chosen one back to its caller as a GridState.
	/// </summary>
	public abstract class GridPopupApplet : ChildVisualApplet
	{
		//constant declaration
		private const string m_PAGE = "/GridPopup.aspx";
		private const string m_ROWSGridView = "gvRows";
		private const int m_WIDTH = 400;
		private const int m_HEIGHT = 300;

		//the rows listed
		private DataTable m_objRows;

		protected override string PageUrl
		{
			get { return PagePath + m_PAGE; }
		}

		/// <summary>
		/// Opens the popup's page with the rows.
		/// </summary>
		protected Result OpenPopup(DataTable p_objRows, string p_sTitle)
		{
			Result res = Result.Success;
			m_objRows = p_objRows;
			res += OpenModalWindow(PageUrl, m_WIDTH, m_HEIGHT, p_sTitle);
			return res;
		}

		/// <summary>
		/// Lists the rows in the grid.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			GridView objGrid = FindControl(m_ROWSGridView) as GridView;
			if(null != objGrid)
			{
				objGrid.DataSource = m_objRows;
				objGrid.DataBind();
			}
			res += base.InitialLoad();
			return res;
		}

		/// <summary>
		/// Closes the popup and hands the chosen row to the caller.
		/// </summary>
		public Result OnRowSelect(int p_iRow)
		{
			Result res = Result.Success;
			res += CloseModalView(true, new GridState(m_objRows.Rows[p_iRow]));
			return res;
		}
	}
}
