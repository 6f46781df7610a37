/*
 * Builds a monthly HTML report of time worked from an XML file named after the current month and
 * year, then opens it in Internet Explorer. Create loads that month's rows into a DataSet, merges
 * consecutive rows for the same day into one summed interval each, and passes parallel day and
 * interval lists to WriteHTML. WriteHTML writes the table and grand total, makes sure a stylesheet
 * exists beside the report, and adds a chart object and the VBScript that fills it only when the
 * chart control's class id is found in the registry. All files are read from and written to the
 * working directory captured by the constructor.
 */
using System;
using System.Collections;
using System.Xml;
using System.Data;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;

namespace TwoTime
{
	/// <summary>
	/// This class is used to create the report.
	/// </summary>
	public class CreateReport
	{
		/// <summary>
		/// The table, its two columns and the document are filled in by Create, and only the Day
		/// and Interval columns are read from them.
		/// </summary>
		private System.Data.DataTable twoTime;
		private System.Data.DataColumn day;
		private System.Data.DataColumn interval;
		private XmlDataDocument xmlDoc;
		private XmlTextReader xmlRead;
		/// <summary>
		/// Running total for the day being grouped in Create. It is zero only at construction and
		/// is not reset at the start of Create, so a second call on the same instance starts from
		/// the last day's total.
		/// </summary>
		private TimeSpan totalInterval=new TimeSpan();
		/// <summary>
		/// Every input and output path (the schema, the monthly XML, the report and the stylesheet)
		/// is built from this folder.
		/// </summary>
		private string appPath="";

		public CreateReport()
		{
			// The folder is taken once, when the object is built, so later changes to the
			// process's working directory do not move where reports are read or written.
			appPath=Directory.GetCurrentDirectory();
		}

		/// <summary>
		/// gets the name of the current month
		/// </summary>
		public string MonthName()
		{
			// The report always covers the month containing today's date, so Create and WriteHTML
			// build the same file name only as long as both run in the same month.
			DateTime today=DateTime.Today;
			string monthName="";

			// Month runs from 1 to 12, so one case always matches. The names are fixed English
			// text and do not follow the current culture.
			switch(today.Month)
			{
				case 1:
					monthName="January";
					break;
				case 2:
					monthName="February";
					break;
				case 3:
					monthName="March";
					break;
				case 4:
					monthName="April";
					break;
				case 5:
					monthName="May";
					break;
				case 6:
					monthName="June";
					break;
				case 7:
					monthName="July";
					break;
				case 8:
					monthName="August";
					break;
				case 9:
					monthName="September";
					break;
				case 10:
					monthName="October";
					break;
				case 11:
					monthName="November";
					break;
				case 12:
					monthName="December";
					break;
			}

			return monthName;
		}

		/// <summary>
		/// Creates an ArrayList which is written to a .htm file.
		/// </summary>
		/// <param name="IntervalList">ArrayList containing the daily interval</param>
		/// <param name="DayList">ArrayList containing the day for which the interval is worked</param>
		/// <param name="CLSID">The teechart object id, can be empty</param>
		public string WriteHTML(ArrayList IntervalList, ArrayList DayList, string CLSID)
		{
			TimeSpan total=new TimeSpan();
			ArrayList html=new ArrayList();
			string fileName;

			// The month name goes into the page title, the heading and the output file name, so
			// all three match.
			string monthName=MonthName();

			//------------------------------------------------
			//Checks to see if the css template exists
			//If it doesn't exist it creates it right here
			//------------------------------------------------
			if (!File.Exists(appPath + @"\TwoTime.css"))
			{
				// An existing stylesheet is left as it is, so edits made to it survive later
				// reports. It is only created when missing.
				CssTemplate();
			}


			//------------------------------------------------
			// Creates the html
			//------------------------------------------------
			#region create_html

			html.Add(@"<html dir=""LTR"">");
			html.Add(@"<head>");
			html.Add(@"<META http-equiv=""Content-Type"" content=""text/html; charset=utf-8""><meta name=""vs_targetSchema""");
			html.Add(@"content=""http://schemas.microsoft.com/intellisense/ie5"">");
			html.Add(@"<TITLE>Report for the month of " + monthName + " " + System.DateTime.Today.Year.ToString() + @"</TITLE>");
			html.Add(@"<link rel=""stylesheet"" type=""text/css"" href=""TwoTime.css"">");
			html.Add(@"</head>");
			html.Add(@"<body>");

			html.Add(@"<div id=""banner"">");
			html.Add(@"<div id=""header"">TwoTime Report</div>");
			html.Add(@"<h1>Report for the month of " + monthName + " " + System.DateTime.Today.Year.ToString() + @"</h1></div>");
			html.Add(@"<div id=""content"">");

			html.Add(@"<H4>Hours Worked</H4>");
			html.Add(@"<div class=""table"">");
			html.Add(@"<table cellspacing=""0"">");
			html.Add(@"<TR VALIGN=""top"">");
			html.Add(@"<TH width=50%>Day</TH>");
			html.Add(@"<TH width=50%>Hours Worked [days . hours : minutes : seconds]</TH></TR>");

			// Each day is one table row, in list order. The rows must come before the total row
			// and the closing table tag.
			WriteTable(ref html,IntervalList,DayList);

			// The grand total is summed again from the interval strings, which must be in a form
			// TimeSpan.Parse accepts. For example, 05:00:00 and 01:00:00 give 06:00:00. Days over
			// 24 hours print with a day part, such as 1.02:00:00.
			foreach(string worked in IntervalList){
				total=total.Add(TimeSpan.Parse(worked));
			}
			WriteTotal(ref html,total.ToString());

			html.Add(@"</table></div>");


			html.Add("<br>");
			// An empty class id means the chart control was not found in the registry, so neither
			// the chart object nor its script is written.
			if (CLSID!="")
			{
				WriteTeeChartObject(ref html,CLSID);
			}

			
			html.Add(@"<div id=""footer"">");
			html.Add(@"<p><A HREF=""mailto:support@worklog.example"">Contact worklog.example Support</A></p>");
			html.Add(@"<p>&copy; 2003 worklog.example. All rights reserved.</p></i></FONT></div>");
			html.Add(@"<BR><BR></div>");
			html.Add(@"</BODY>");
			
			if(CLSID!="")
			{
			// The script comes after the body and relies on the object named TChart1 written
			// earlier in the body. Both are guarded by the same test, so they are always written
			// together.
			WriteTeeChartScript(ref html,IntervalList,DayList);		
			}
			
			html.Add(@"</HTML>");
			#endregion

			// The name has no separator and no extension: the month name is followed directly by
			// the four-digit year. WriteFile adds ".htm", and the same suffix is added below so
			// the caller gets the full path.
			fileName=appPath + @"\" + monthName + DateTime.Today.Year;
			WriteFile(html,"htm",fileName);

			fileName+=".htm";

			return fileName;
		}

		/// <summary>
		/// Writes the VBScript
		/// </summary>
		/// <param name="ToWrite"></param>
		/// <param name="Interval"></param>
		/// <param name="Day"></param>
		private void WriteTeeChartScript(ref ArrayList ToWrite, ArrayList Interval, ArrayList Day)
		{
			ToWrite.Add(@"<script LANGUAGE=""VBScript"">");
			ToWrite.Add(@"Sub LoadData()");
			ToWrite.Add(@"With TChart1");
			ToWrite.Add(@"    .Aspect.View3D = False");
			ToWrite.Add(@"    .Legend.Visible = False");
			ToWrite.Add(@"    .Header.Text.Clear");
			ToWrite.Add(@"    .Header.Font.Color = vbBlack");
			ToWrite.Add(@"    .Header.Font.Bold = True");
			// The chart heading uses the same month and year text as the page title.
			ToWrite.Add(@"    .Header.Text.Add(""TwoTime Report: " + MonthName() + " " + DateTime.Today.Year.ToString() + @""")");
			ToWrite.Add(@"    .Panel.Color = vbWhite");
			ToWrite.Add(@"    .Panel.BevelOuter = 0");
			ToWrite.Add(@"    .Panel.BevelInner = 0");
			ToWrite.Add(@"    .AddSeries(1)");
			ToWrite.Add(@"    .Series(0).Marks.BackColor = RGB(204, 204, 204)");
			ToWrite.Add(@"    .Series(0).Marks.Arrow.Color = vbBlack");
			ToWrite.Add(@"    .Series(0).Marks.Style = 2");
			ToWrite.Add(@"    .Axis.Bottom.Labels.Style = 2");
			// Interval and Day are read in parallel by index, so Day must have at least as many
			// entries as Interval.
			for(int i=0;i<Interval.Count;i++)
			{
				// Each point's X is the day as an OLE Automation date and its Y is the interval in
				// days. For example, 08:30:00 gives 0.3541666…, and a comma decimal separator is
				// replaced with a dot so the VBScript number stays valid under cultures that print
				// "0,354…". The interval's own text becomes the point label.
				ToWrite.Add(@"    .Series(0).AddXY " + DateTime.Parse(Day[i].ToString()).ToOADate().ToString() + @", " + TimeSpan.Parse(Interval[i].ToString()).TotalDays.ToString().Replace(",",".") + @", """ + Interval[i].ToString() + @""" , RGB(153, 204, 255)");
			}
			// Both axes are marked as date-time, so the numeric day values display with the date
			// and time formats set below.
			ToWrite.Add(@"    .Series(0).XValues.DateTime = True");
			ToWrite.Add(@"    .Series(0).YValues.DateTime = True");
			ToWrite.Add(@"    .Axis.Bottom.Labels.Angle = 90");
			ToWrite.Add(@"    .Axis.Bottom.Increment = 1");
			ToWrite.Add(@"    .Zoom.Pen.Color = vbBlack");
			ToWrite.Add(@"    .Axis.Bottom.Labels.DateTimeFormat = ""dd/mm/yyyy""");
			ToWrite.Add(@"    .Axis.Left.Labels.DateTimeFormat = ""hh:mm:ss""");
			ToWrite.Add(@"    .Axis.Left.Title.Angle = 90");
			ToWrite.Add(@"    .Axis.Left.Title.Caption = ""Hours:minutes:seconds worked""");
			ToWrite.Add(@"    .Axis.Bottom.Title.Caption = ""Day""");
			ToWrite.Add(@"    .Axis.Left.Title.Font.Name = ""Verdana""");
			ToWrite.Add(@"    .Axis.Left.Title.Font.Bold = True");
			ToWrite.Add(@"    .Axis.Left.Labels.Font.Name = ""Verdana""");
			ToWrite.Add(@"    .Axis.Bottom.Title.Font.Name = ""Verdana""");
			ToWrite.Add(@"    .Axis.Bottom.Title.Font.Bold = True");
			ToWrite.Add(@"    .Axis.Bottom.Labels.Font.Name = ""Verdana""");
			ToWrite.Add(@"    .Header.Font.Name = ""Verdana""");
			ToWrite.Add(@"    .Series(0).Marks.Font.Name = ""Verdana""");
			
			ToWrite.Add(@"End With");
			ToWrite.Add(@"End Sub");
			ToWrite.Add(@"");
			// The browser runs Window_Onload when the page finishes loading, which calls LoadData
			// to build the series.
			ToWrite.Add(@"Sub Window_Onload()");
			ToWrite.Add(@"LoadData");
			ToWrite.Add(@"End Sub");
			ToWrite.Add(@"");
			ToWrite.Add(@"Sub TChart1_OnAfterDraw()");
			ToWrite.Add(@"End Sub");
			ToWrite.Add(@"</script>");
		}
		
		/// <summary>
		/// writes the TeeChart object to an ArrayList
		/// </summary>
		/// <param name="ToWrite"></param>
		/// <param name="clsid"></param>
		private void WriteTeeChartObject(ref ArrayList ToWrite, string clsid)
		{
			// The registry value is expected to be wrapped in braces, and these two steps strip
			// the first and last character so the object tag gets the bare id. For example,
			// "{1234}" becomes "1234". A value shorter than two characters throws here.
			clsid=clsid.Remove(0,1);
			clsid=clsid.Remove(clsid.Length-1,1);

			ToWrite.Add(@"<BR>");
			ToWrite.Add(@"<object");
			ToWrite.Add(@"   id=""TChart1""");
			ToWrite.Add(@"   width=""90%""");
			ToWrite.Add(@"   height=""50%""");
			ToWrite.Add(@"   type=""application/x-oleobject""");
			ToWrite.Add(@"   hspace=""100%""");
			ToWrite.Add(@"   vspace=""0%""");
			ToWrite.Add(@"   classid=""CLSID:" + clsid + @""">");
			ToWrite.Add(@"</object>");
			ToWrite.Add(@"<BR><BR>");
		}

		/// <summary>
		/// Writes the table
		/// </summary>
		/// <param name="ToWrite"></param>
		/// <param name="Interval">The interval</param>
		/// <param name="Day">The corresponding day</param>
		private void WriteTable(ref ArrayList ToWrite, ArrayList Interval, ArrayList Day)
		{
			for(int i=0;i<Interval.Count;i++){
				ToWrite.Add("<TR VALIGN=\"top\">");
				// The last eight characters of the day's text are cut off, so a string that ends
				// in an hh:mm:ss time shows only its date part. Day text shorter than eight
				// characters throws ArgumentOutOfRangeException.
				ToWrite.Add("<TD width=50%>" + Day[i].ToString().Remove(Day[i].ToString().Length-8,8) + "</TD>");
				// The interval string is written as it is, so the table shows the same text the
				// chart uses for its labels.
				ToWrite.Add("<TD width=50%>" + Interval[i] + "</td></tr>");
			}
		}

		/// <summary>
		/// Writes the total hours worked
		/// </summary>
		/// <param name="ToWrite"></param>
		/// <param name="Total">The total hours worked</param>
		private void WriteTotal(ref ArrayList ToWrite, string Total)
		{
			ToWrite.Add(@"<TR VALIGN=""top"">");
			ToWrite.Add(@"<TD width=50%><b>TOTAL</b></TD>");
			ToWrite.Add(@"<TD width=50%><b>" + Total + @"</b></td></tr>");
		}

		/// <summary>
		/// Writes the template for the .css file 
		/// </summary>
		private void CssTemplate()
		{
			ArrayList template=new ArrayList();

			template.Add(@"body{width: 100%; margin: 0px 0px 0px 0px; font-family: Verdana, Arial, Helvetica, sans-serif; font-size: 70%;}");
			template.Add(@"a:visited {color: #0000FF;}");
			template.Add(@"");
			template.Add(@"DIV#BANNER {");
			template.Add(@"     width: 100%;");
			template.Add(@"     margin: 0px 0px 0px 0px;");
			template.Add(@"     border-width: 0px;");
			template.Add(@"     border-bottom: 1px solid #999999;");
			template.Add(@"     padding: 0px 0px 0px 0px;");
			template.Add(@"     background-color: #99ccff;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"DIV#BANNER H1 {");
			template.Add(@"     margin: 0px 0px 0px 0px;");
			template.Add(@"     border-width: 0px;");
			template.Add(@"     padding: 0 .4em .3em .4em;");
			template.Add(@"     background-color: #99ccff;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"");
			template.Add(@"DIV#HEADER {");
			template.Add(@"     margin: 0px 0px 0px 0px;");
			template.Add(@"     border-width: 0px;");
			template.Add(@"     padding: .4em .4em 0 .4em;");
			template.Add(@"     background-color: #99ccff;");
			template.Add(@"     font-style: italic;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"DIV#FOOTER {");
			template.Add(@"     font-size: 100%;");
			template.Add(@"     font-style:italic;");
			template.Add(@"     border-top: 1px solid #999999;");
			template.Add(@"     margin-left: 0px;");
			template.Add(@"     margin-top: 1em;");
			template.Add(@"     margin-bottom: 1em;");
			template.Add(@"     width: 96%;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"DIV#CONTENT {");
			template.Add(@"     margin-left: 20px;");
			template.Add(@"     margin-top: 1em;");
			template.Add(@"     margin-bottom: 1em;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"H1 {");
			template.Add(@"  margin-bottom: .4em;");
			template.Add(@"  margin-top: 0em;");
			template.Add(@"  font-size: 120%;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"H4 {");
			template.Add(@"  font-size: 100%;");
			template.Add(@"  margin-bottom: .4em;");
			template.Add(@"  margin-top: 1em;");
			template.Add(@"  margin-left: -18px;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"H4.DTH4 {");
			template.Add(@"  font-family: Verdana;");
			template.Add(@"  font-size: 100%;");
			template.Add(@"  font-weight: bold;");
			template.Add(@"  margin-left: -18px;");
			template.Add(@"  line-height: 18pt;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"P {");
			template.Add(@"  margin: .5em 0em .5em 0em;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"TABLE {");
			template.Add(@"     font-size: 100%;");
			template.Add(@"     border-collapse: collapse;");
			template.Add(@"     width: 93%;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"TH {");
			template.Add(@"     background-color: #cccccc;");
			template.Add(@"     color: #000000;");
			template.Add(@"     font-weight: bolder;");
			template.Add(@"     padding: 5px;");
			template.Add(@"     border: 1px solid #999999;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"TR {");
			template.Add(@"     background-color: #ffffff;");
			template.Add(@"     padding: 5px;");
			template.Add(@"     text-align: left;");
			template.Add(@"     border: 1px solid #999999;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"TD {");
			template.Add(@"     border: 1px solid #999999;");
			template.Add(@"     padding: 5px;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"PRE {");
			template.Add(@"  margin-top: .5em;");
			template.Add(@"  margin-bottom: .5em;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"");
			template.Add(@"PRE.CODE {");
			template.Add(@"  font: Monospace, Courier New, Courier;");
			template.Add(@"  color: #000066;");
			template.Add(@"  font-size: 100%;");
			template.Add(@"  margin-left: 0px;");
			template.Add(@"  line-height: 10pt;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@"BLOCKQUOTE.dtBlock {");
			template.Add(@"  font: Monospace, Courier New, Courier;");
			template.Add(@"  color: #000066;");
			template.Add(@"  font-size: 100%;");
			template.Add(@"  margin-left: 20px;");
			template.Add(@"  margin-top: .10em;");
			template.Add(@"  margin-bottom: .5em;");
			template.Add(@"}");
			template.Add(@"");
			template.Add(@".SYNTAX {");
			template.Add(@"     font: Monospace, Courier New, Courier;");
			template.Add(@"     letter-spacing: .1em;");
			template.Add(@"     background-color: #cccccc;");
			template.Add(@"     color: #000000;");
			template.Add(@"     font-size: 100%;");
			template.Add(@"     font-weight: bolder;");
			template.Add(@"     padding: 5px;");
			template.Add(@"     border: 1px solid #999999;");
			template.Add(@"     margin-left: 0px;");
			template.Add(@"     padding: 4px 8px;");
			template.Add(@"     margin-top: 1em;");
			template.Add(@"     margin-bottom: 1em;");
			template.Add(@"     width: 96%;");
			template.Add(@"}");
			// WriteFile adds the extension, producing TwoTime.css in the report folder. This
			// matches the relative stylesheet link written in the page head.
			WriteFile(template,"css",appPath + @"\TwoTime");
		}

		/// <summary>
		/// Writes the File
		/// </summary>
		/// <param name="FileData">The ArrayList that is to be written to the file.</param>
		/// <param name="FileExt">The file Extension</param>
		/// <param name="OutputFolder">The path and filename without file extension</param>
		private void WriteFile(ArrayList FileData, string FileExt, string OutputFolder)
		{
			string path = OutputFolder + "." + FileExt;

			// FileMode.Create replaces any existing file with the same name, so running the report
			// again in the same month overwrites that month's page.
			FileStream fs=new FileStream(path,FileMode.Create);
			StreamWriter sw=new StreamWriter(fs);
			// The writer is never closed itself, so AutoFlush makes sure every line has reached
			// the stream before the FileStream is closed below.
			sw.AutoFlush=true;
			foreach(string buff in FileData){
				sw.WriteLine(buff);
			}
			fs.Close();
		}


		/// <summary>
		/// Gets all the entries of the current month and shows the report
		/// </summary>
		public void Create()
		{
			DataBaseAgent dbAgent=DataBaseAgent.GetDataBaseAgent();
			// The database agent is checked before the monthly XML file is opened.
			dbAgent.CheckDataBase();

			string monthName=MonthName();
			ArrayList intervalList=new ArrayList();
			ArrayList dayList=new ArrayList();

			// The data file name is the month name followed by the year and ".xml", in the
			// application folder. If the file does not exist, the reader throws when it is used.
			monthName+=DateTime.Today.Year + ".xml";

			//Creates a new document		
			xmlDoc=new XmlDataDocument();
			// The schema must be loaded before the document, so that loading the XML fills the
			// DataSet tables instead of only building the DOM.
			xmlDoc.DataSet.ReadXmlSchema(appPath + "\\TwoTime.xsd");
			xmlRead=new XmlTextReader(appPath + "\\" + monthName);
			// Moves past the XML declaration and any leading comments to the root element before
			// the document is loaded.
			xmlRead.MoveToContent();
			xmlDoc.Load(xmlRead);
			xmlRead.Close();

			twoTime=xmlDoc.DataSet.Tables["TwoTime"];
			day=twoTime.Columns["Day"];
			interval=twoTime.Columns["Interval"];

			
			// The last row is remembered so the loop can flush the final day's total. Both lookups
			// are null for an empty table, and the loop then never runs, which leaves both lists
			// empty.
			DataRow lastRow=twoTime.Rows.Count>0 ? twoTime.Rows[twoTime.Rows.Count-1] : null;
			// prevRow starts as the first row, so the first row compares equal to itself and
			// always goes into the same-day branch.
			DataRow prevRow=twoTime.Rows.Count>0 ? twoTime.Rows[0] : null;

			//Goes through all the records
			foreach(DataRow row in twoTime.Rows)
			{
				//The previous day is the same as the current day
				//so the interval is added to the running total
				if(row[day].Equals(prevRow[day]))
				{
					// DataRow equality here picks out the final row by instance. That row's total
					// must be written now, because no later row will trigger the different-day
					// branch.
					if(row.Equals(lastRow))
					{
						totalInterval=totalInterval.Add(TimeSpan.Parse(row[interval].ToString()));
						intervalList.Add(totalInterval.ToString());
						dayList.Add(row[day].ToString());
					}
					else
					{
						totalInterval=totalInterval.Add(TimeSpan.Parse(row[interval].ToString()));
					}
				}
					//The previous day is different
					//The total is added to the interval list and
					// the previous day is added to the day list
					// A new total is started with the new day
				else
				{
					// Worked example with rows (D1, 02:00), (D1, 03:00), (D2, 01:00): the first
					// two rows build 05:00. The third row is new and last, so 05:00 is written for
					// D1, the total restarts at 01:00, and that is written for D2 at once.
					if(row.Equals(lastRow))
					{
						intervalList.Add(totalInterval.ToString());
						dayList.Add(prevRow[day].ToString());
						totalInterval=TimeSpan.Parse(row[interval].ToString());
						intervalList.Add(totalInterval.ToString());
						dayList.Add(row[day].ToString());
					}
					else
					{
						// A day change flushes the finished total for the previous day and
						// restarts the total with this row's interval. Only consecutive rows
						// merge, so a day that appears again later in the file gets a second
						// entry.
						intervalList.Add(totalInterval.ToString());
						dayList.Add(prevRow[day].ToString());
						totalInterval=TimeSpan.Parse(row[interval].ToString());
					}
				}
				prevRow=row;
			}
			// The result is the chart control's class id from the registry, or an empty string
			// when it is not installed. This one value decides whether the report includes the
			// chart.
			string isTeechart=IsTeeChart("TeeChart.TChart","Clsid");
			string fileName=WriteHTML(intervalList,dayList,isTeechart);

			// The path is wrapped in quotes so that a folder containing spaces reaches the browser
			// as a single argument.
			Process.Start("iexplore","\"" + fileName + "\"");
		}

		/// <summary>
		/// Checks to see if TeeChart is installed
		/// </summary>
		/// <param name="key">The main key to check for.</param>
		/// <param name="subkey">The subkey</param>
		/// <returns>If TeeChart is installed returns the Clsid of the TeeChart COM object,
		/// if TeeChart isn't installed return ""</returns>
		private string IsTeeChart(string key, string subkey)
		{
			// Every path that does not find the class id returns this empty string, which
			// WriteHTML reads as no chart.
			string returnValue = "";
			//If TeeChart is installed there is a tree in the ClassesRoot which has 
			//the name TeeChart.TChart

			RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(key);
			if (registryKey != null) //TeeChart.TChart exists
			{
				try
				{
					// The parent key is closed as soon as the subkey has been opened, since only
					// the subkey is read after this point.
					RegistryKey nextKey = registryKey.OpenSubKey(subkey);
					registryKey.Close();

					if (nextKey != null) //So does Chart.Clsid
					{
						try
						{
							//the default value holds the ClassID
							returnValue = nextKey.GetValue("").ToString();
							registryKey.Close();
							nextKey.Close();
							return returnValue;
						}
						catch
						{
							registryKey.Close();
							nextKey.Close();
							return "";
						}
					}
					else //no Clsid subkey
					{
						return returnValue;
					}
				}
				catch 
				{
					registryKey.Close();
					return returnValue;
				}
			}
			else
			{
				return returnValue;
			}
		}


	}
}
