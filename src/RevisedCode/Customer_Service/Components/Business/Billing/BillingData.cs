/*
 * Reads and writes the billing XML file whole, mapped from an app-relative path. Each Load returns
 * a new DataSet, and its changes persist only when it is passed to Save.
 */
using System.Data;
using System.Web.Hosting;

namespace Welririx.Billing
{
	/// <summary>App_Data/Billing.xml, a DataSet read and written whole.</summary>
	public static class BillingData
	{
		private const string m_FILE = "~/App_Data/Billing.xml";

		/// <summary>A value left out is its column's default.</summary>
		public static DataSet Load()
		{
			DataSet objData = new DataSet();
			objData.ReadXml(HostingEnvironment.MapPath(m_FILE));
			// Columns that have a default then read as that value instead of DBNull, so the typed
			// casts elsewhere can succeed.
			foreach(DataTable objTable in objData.Tables)
				foreach(DataRow objRow in objTable.Rows)
					foreach(DataColumn objColumn in objTable.Columns)
						if(objRow.IsNull(objColumn))
							objRow[objColumn] = objColumn.DefaultValue;
			return objData;
		}

		public static void Save(DataSet p_objData)
		{
			// Writing the schema keeps column types and defaults in the file for the next ReadXml.
			p_objData.WriteXml(HostingEnvironment.MapPath(m_FILE), XmlWriteMode.WriteSchema);
		}
	}
}
