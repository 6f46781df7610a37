using System;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for DBase.
	/// </summary>
	abstract public class DBase
	{
		/// <summary>
		/// Full paths of this month's log file, fixed by OpenConnection. Both TwoTime.xsd and the
		/// log file must exist, or reading throws.
		/// </summary>
		public string xmlFileName;
		public string htmFileName;
		private string monthDir;

		//Ensure we can open tables:
		public virtual DataTable OpenTable()
		{
			XmlDataDocument doc = new XmlDataDocument();
			// The schema is loaded before the document so the DataSet maps the XML onto the
			// TwoTime table. The relative name resolves against the current directory.
			doc.DataSet.ReadXmlSchema("TwoTime.xsd");
			
			XmlTextReader rdr = new XmlTextReader(xmlFileName);
			try
			{
				// With no resolver, external DTDs and entities the file refers to are not fetched.
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				doc.Load(rdr);
			}
			finally
			{
				rdr.Close();
			}
			return doc.DataSet.Tables["TwoTime"];
		}
		public virtual void OpenConnection(string FileName)
		{
			monthDir = Directory.GetCurrentDirectory()+@"\"+
				DateTime.Now.ToString("MMMMyyyy");
			if(!Directory.Exists(monthDir))
			{
				Directory.CreateDirectory(monthDir);
			}
			// For example, FileName "June" gives <cwd>\June<year>\June<year>.xml. The year and
			// month are those at the time of the call.
			xmlFileName = monthDir+"\\"+FileName+DateTime.Now.Year+".xml";
			htmFileName = monthDir+"\\"+FileName+DateTime.Now.Year+".htm";
		}
		
		public virtual void WriteTable(DateTime Day, TimeSpan Interval)
		{
			XmlDataDocument doc = new XmlDataDocument();
			doc.DataSet.ReadXmlSchema("TwoTime.xsd");
			
			XmlTextReader rdr = new XmlTextReader(xmlFileName);
			try
			{
				rdr.XmlResolver = null;
				rdr.MoveToContent();
				doc.Load(rdr);
			}
			finally
			{
				rdr.Close();
			}
			//Use dataset as access to underlying db
			DataTable timetable =doc.DataSet.Tables["TwoTime"];
			//don't need rowstate cause were doing an add
			DataRow newRow = timetable.NewRow();
			newRow["Day"] = Day;
			newRow["Interval"] = Interval;
			// Rows added through the DataSet are mirrored into the XmlDataDocument, so saving the
			// document writes the new row.
			timetable.Rows.Add(newRow);
			//save out to file and connect the dataTable with the new rows!
			doc.Save(xmlFileName);
		}
	}
}
