using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data;


namespace elvaren.TwoTime
{

	public class XmlDatabase : DBase
	{
		//Constructor

		public XmlDatabase(string month)
		{
			OpenConnection(month);
			CheckFileExistence();
		}
		//Check File Existence methods

		public void CheckFileExistence()
		{
			if(!File.Exists("TwoTime.xsd") || !File.Exists(xmlFileName))
			{
				DataSet ds = new DataSet("ElvaRen");
				
				DataTable dt = new DataTable("TwoTime");
				
				DataColumn col1 = new DataColumn("Day");
				DataColumn col2 = new DataColumn("Interval");
				
				dt.Columns.Add(col1);
				dt.Columns.Add(col2);
				
				DataRow dr = dt.NewRow();
				dr[col1] = DateTime.Now;
				dr[col2] = TimeSpan.FromTicks(0);
				dt.Rows.Add(dr);
				
				ds.Tables.Add(dt);

				if(!File.Exists("TwoTime.xsd"))
				{
					ds.WriteXmlSchema("TwoTime.xsd");
				}

				XmlDataDocument xmlDoc = new XmlDataDocument(ds);

				if(!File.Exists(xmlFileName))
				{
					xmlDoc.Save(xmlFileName);
				}
			}
		}
	}
}
