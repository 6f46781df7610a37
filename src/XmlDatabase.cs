/*
 * On construction, sets the month folder and file paths, then checks that the schema file and this
 * month's XML file exist. When either is missing, it builds the missing one from a small data set;
 * a file that already exists is never overwritten.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data;


namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for XmlDatabase.
	/// </summary>
	public class XmlDatabase : DBase
	{
		public XmlDatabase(string FileName)
		{
			 //Just names the file reference passed on for data creation
			OpenConnection(FileName);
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
				
				// This seed row, with a zero interval, is the first row that DayTable and
				// MonthTable skip.
				DataRow dr = dt.NewRow();
				dr[col1] = DateTime.Now;
				dr[col2] = TimeSpan.Zero;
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
