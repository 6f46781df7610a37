/*
 * Builds the monthly HTML report from the per-day totals table and, along the way, a page for each
 * day from the session table, then opens the monthly page in a browser. Execute fills toWriteMonth
 * with the header, rows and footer. While each month row is written, IsDayWithStartTime sets the
 * shared day and date fields and may call the private Execute overload, which fills toWriteDay,
 * draws that day's chart and writes its page. The footers create the charts, so the chart lists
 * must be complete before them, and WriteFile empties toWriteDay after every write.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Reflection;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for Output.
	/// </summary>
	public class Output
	{
		private string monthDir;

		private DataTable monthTable;
		private DataTable dayTable;

		/// <summary>
		/// Each list holds report lines in order, and WriteFile writes one list entry per file
		/// line.
		/// </summary>
		private ArrayList toWriteMonth = new ArrayList();
		private ArrayList toWriteDay = new ArrayList();

		//Chart Stuff Month
		private	ArrayList dayArrayMonth = new ArrayList();
		private ArrayList intervalArrayMonth = new ArrayList();

		//Chart Stuff Day Dir
		private	ArrayList dayArrayDay = new ArrayList();
		private ArrayList intervalArrayDay = new ArrayList();

		/// <summary>
		/// day holds the current day-of-year number as text, and date holds that day's date text.
		/// Both are set by IsDayWithStartTime and read by the daily page writers, so they describe
		/// the last month row examined.
		/// </summary>
		private string day = null;
		private string date = null;


		public Output(DataTable MonthTable, DataTable DayTable)
		{
			monthDir = Directory.GetCurrentDirectory()+"\\"+DateTime.Now.ToString("MMMMyyyy");
			monthTable = MonthTable;
			dayTable = DayTable;
		}

		public void Execute()
		{
			WriteHeaderMonth();
			WriteTableMonth();
			WriteFooterMonth(toWriteMonth);
			WriteFile(toWriteMonth , monthDir+"\\"+ DateTime.Now.ToString("MMMMyyyy") +".htm");
			// Launches the named browser process with the report path as its argument.
			System.Diagnostics.Process.Start("iexplore" , monthDir+"\\"+DateTime.Now.ToString("MMMMyyyy")+".htm");
		}

		private void Execute(string FileName)
		{
			// An existing daily page is kept unless it belongs to today, whose sessions may still
			// grow. date is parsed and compared with today's midnight.
			if(!File.Exists(FileName) || DateTime.Parse(date) == DateTime.Today)
			{
				WriteHeaderDay();
				WriteTableDay();
				WriteFooterDay(toWriteDay);
				WriteFile(toWriteDay , FileName);
				// Fresh chart lists give the next day's chart only its own sessions; toWriteDay
				// has already been emptied by WriteFile.
				dayArrayDay = new ArrayList();
				intervalArrayDay = new ArrayList();
			}
		}

		//Output Stuff

		private void WriteHeaderDay()
		{
			Assembly ass = this.GetType().Assembly;

			// The stylesheet's presence stands in for every resource under the scripts prefix. If
			// it is missing, all of them are copied into the month folder, with the prefix and its
			// dot removed from the names.
			if(!File.Exists(monthDir+"\\TwoTime.css"))
			{
				EmbeddedResources.WriteEmbeddedResources(ass , "elvaren.TwoTime.ResourceScripts",monthDir);
			}
			toWriteDay.Add("<html dir=\"LTR\">");
			toWriteDay.Add("<head>");
			toWriteDay.Add("<META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><meta name=\"vs_targetSchema\"");
			toWriteDay.Add("content=\"http://schemas.microsoft.com/intellisense/ie5\">");	
			toWriteDay.Add("<TITLE>Report for the day of " + DateTime.Parse(date).ToLongDateString() + "</TITLE>");
			toWriteDay.Add("<link rel=\"stylesheet\" type=\"text/css\" href=\"TwoTime.css\">");
			toWriteDay.Add("</head>");

			toWriteDay.Add("<body>");
			toWriteDay.Add("<div id=\"banner\">");
			toWriteDay.Add("<div id=\"header\">TwoTime Report</div>");
			toWriteDay.Add("<h1>Report for the day of " + DateTime.Parse(date).ToLongDateString() + "</h1></div>");
			toWriteDay.Add("<div id=\"content\">");
			toWriteDay.Add("<H4>Hours Worked</H4>");
			toWriteDay.Add("<div class=\"table\">");
			toWriteDay.Add("<table cellspacing=\"0\">");
			toWriteDay.Add("<TR VALIGN=\"top\">");
			toWriteDay.Add("<TH width=33%>Start Time</TH>");
			toWriteDay.Add("<TH width=33%>End Time</TH>" );
			toWriteDay.Add("<TH width=33%>Interval [hours : minutes : seconds]</TH></TR>" );
		}


		private void WriteHeaderMonth()
		{
			Assembly ass = this.GetType().Assembly;

			if(!File.Exists(monthDir+"\\TwoTime.css"))
			{
				EmbeddedResources.WriteEmbeddedResources(ass , "elvaren.TwoTime.ResourceScripts",monthDir);
			}

			toWriteMonth.Add("<html dir=\"LTR\">");
			toWriteMonth.Add("<head>");
			toWriteMonth.Add("<META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><meta name=\"vs_targetSchema\"");
			toWriteMonth.Add("content=\"http://schemas.microsoft.com/intellisense/ie5\">");	
			toWriteMonth.Add("<TITLE>Report for the month of "+ DateTime.Now.ToString("MMMM")+ " "+DateTime.Today.Year +"</TITLE>");
			toWriteMonth.Add("<link rel=\"stylesheet\" type=\"text/css\" href=\"TwoTime.css\">");
			toWriteMonth.Add("</head>");

			toWriteMonth.Add("<body>");
			toWriteMonth.Add("<div id=\"banner\">");
			toWriteMonth.Add("<div id=\"header\">TwoTime Report</div>");
			toWriteMonth.Add("<h1>Report for the month of "+ DateTime.Now.ToString("MMMM")+ " "+DateTime.Today.Year +"</h1></div>");
			toWriteMonth.Add("<div id=\"content\">");
			toWriteMonth.Add("<H4>Hours Worked</H4>");
			toWriteMonth.Add("<div class=\"table\">");
			toWriteMonth.Add("<table cellspacing=\"0\">");
			toWriteMonth.Add("<TR VALIGN=\"top\">");
			toWriteMonth.Add("<TH width=50%>Day</TH>");
			toWriteMonth.Add("<TH width=50%>Hours Worked [days . hours : minutes : seconds]</TH></TR>");
		}

		private void WriteTableDay()
		{
			// Selects rows whose YearDay matches the day field, so IsDayWithStartTime must set day
			// first.
			int thisDay = Convert.ToInt32(day);
			TimeSpan Total = TimeSpan.Zero;

			foreach(DataRow dr in dayTable.Rows)
			{
				// Each matching session gives the chart the date plus its start offset (e.g. 09:30
				// on that date) and gives the table one row. The stop cell adds the offset to
				// today's date, so a 23:00 start plus 2 h shows as 01:00:00.
				if( thisDay == Convert.ToInt32(dr["YearDay"].ToString()))
				{
					//Chart stuff
					dayArrayDay.Add(DateTime.Parse(dr["Day"].ToString()).Add(TimeSpan.Parse(dr["Start"].ToString())));
					intervalArrayDay.Add(TimeSpan.Parse(dr["Interval"].ToString()));

					Total += TimeSpan.Parse(dr["Interval"].ToString());

					//Table Stuff
					toWriteDay.Add("<TR VALIGN=\"top\">");

					//Get start time and add to collection
					
					toWriteDay.Add("<TD width=33%>" + TimeSpan.Parse(dr["Start"].ToString()).ToString() + "</TH>");
					
					//Get stop time and add to collection
					toWriteDay.Add("<TD width=33%>" + DateTime.Today.Add(TimeSpan.Parse(dr["Stop"].ToString())).ToString("HH:mm:ss") + "</TH>");

					//Get day interval and add to collection
					toWriteDay.Add("<TD width=33%>" + TimeSpan.Parse(dr["Interval"].ToString()).ToString() + "</TH></TR>");
				}

			}
			WriteTotalDay(toWriteDay , Total.ToString() , "DAILY TOTAL");
		}

		private void WriteTableMonth()
		{
			//if there is more than one day in the table, set the end of the array to the day variable
			//and each individual day to the corresponding element in the array
			if(monthTable.Rows.Count>1)
			{
				// The last row is handled in its own branch because the other branch looks one row
				// ahead.
				DataRow lastRow = monthTable.Rows[monthTable.Rows.Count-1];

				TimeSpan Total = TimeSpan.Zero;
				TimeSpan MonthTotal = TimeSpan.Zero;

				for(int i = 0; i < monthTable.Rows.Count; i++)
				{
					DataRow account = monthTable.Rows[i];
					// Every row, the last included, feeds the monthly bar chart.
					dayArrayMonth.Add(DateTime.Parse(account["Day"].ToString()));
					intervalArrayMonth.Add(TimeSpan.Parse(account["Interval"].ToString()));

					if(!account.Equals(lastRow))
					{
						DataRow nextrow = monthTable.Rows[i+1];
					
						Total += TimeSpan.Parse(account["Interval"].ToString());
						MonthTotal += TimeSpan.Parse(account["Interval"].ToString());

						toWriteMonth.Add("<TR VALIGN=\"top\">");

						// This call must come before the link is written, since it sets day, the
						// link target, and may write that day's page.
						if(IsDayWithStartTime(account))
						{
							toWriteMonth.Add("<TD width=50%><a href=\""+day+".htm\">"+ account["Day"].ToString().Remove(account["Day"].ToString().Length - 8, 8) + "</a></TD>");
						}

						else
							toWriteMonth.Add("<TD width=50%>"+ account["Day"].ToString().Remove(account["Day"].ToString().Length - 8, 8) + "</TD>");

						toWriteMonth.Add("<TD width=50%>"+ account["Interval"] + "</TD></tr>");

						// When the next row falls in another week, the running weekly sum is
						// written as a total and restarted from zero.
						if(!IsDayOfSameWeek(account , nextrow))
						{
							WriteTotalMonth(toWriteMonth , Total.ToString() , "WEEKLY TOTAL");
							Total = TimeSpan.Zero;
						}
					}

					else if(account.Equals(monthTable.Rows[monthTable.Rows.Count - 1]))
					{
						MonthTotal += TimeSpan.Parse(account["Interval"].ToString());

						DataRow secondToLast = monthTable.Rows[i-1];

						toWriteMonth.Add("<TR VALIGN=\"top\">");
						if(IsDayWithStartTime(account))
						{
							toWriteMonth.Add("<TD width=50%><a href=\""+day+".htm\">"+ account["Day"].ToString().Remove(account["Day"].ToString().Length - 8, 8) + "</a></TD>");
						}

						else
							toWriteMonth.Add("<TD width=50%>" + account["Day"].ToString().Remove(account["Day"].ToString().Length - 8, 8) + "</TD>");

						toWriteMonth.Add("<TD width=50%>" + account["Interval"]+"</TD></tr>");

						// The last row closes its week. If it is alone in its week, the weekly
						// total is just its own interval; otherwise it is added to the running
						// sum. The monthly total always follows.
						if(IsDayOfSameWeek(secondToLast , account) != true)
						{
							Total = TimeSpan.Parse(account["Interval"].ToString());
							WriteTotalMonth(toWriteMonth , Total.ToString() , "WEEKLY TOTAL");
							Total = TimeSpan.Zero;
						}
						else
						{ 
							Total += TimeSpan.Parse(account["Interval"].ToString());
							WriteTotalMonth(toWriteMonth , Total.ToString() , "WEEKLY TOTAL");
						}
						WriteTotalMonth(toWriteMonth , MonthTotal.ToString() , "MONTHLY TOTAL");
					}
				}
			}

			//if there is just one day in the table, write the on row of the table 
			else if(monthTable.Rows.Count == 1)
			{
				DataRow monthDr = monthTable.Rows[0];

				dayArrayMonth.Add(DateTime.Parse(monthDr["Day"].ToString()));
				intervalArrayMonth.Add(TimeSpan.Parse(monthDr["Interval"].ToString()));

				// With one day, the weekly and monthly totals both equal that day's interval.
				TimeSpan MonthTotal  = TimeSpan.Parse(monthDr["Interval"].ToString());
				TimeSpan WeekTotal = TimeSpan.Parse(monthDr["Interval"].ToString());

				toWriteMonth.Add("<TR VALIGN=\"top\">");

				if(IsDayWithStartTime(monthDr))
				{
					toWriteMonth.Add("<TD width=50%><a href=\""+day+".htm\">"+ monthDr["Day"].ToString().Remove(monthDr["Day"].ToString().Length - 8, 8) + "</a></TD>");
				}
				else
				{ 
					toWriteMonth.Add("<TD width=50%>" + monthDr["Day"].ToString().Remove(monthDr["Day"].ToString().Length - 8, 8) + "</TD>");
				}

				toWriteMonth.Add("<TD width=50%>" + monthDr["Interval"] + "</TD></tr>");

				WriteTotalMonth(toWriteMonth , WeekTotal.ToString() , "WEEKLY TOTAL");
				WriteTotalMonth(toWriteMonth , MonthTotal.ToString() , "MONTHLY TOTAL");
			}
		}
		
		/// <summary>
		/// Maps weekday names to Sunday = 0 through Saturday = 6; any other text yields 0.
		/// </summary>
		private double ReturnNumberedDayOfWeek(string DayOfWeek)
		{
			double DayOfWeekNumber = 0;
			switch(DayOfWeek)
			{
				case "Sunday":
					DayOfWeekNumber = 0;
					break;

				case "Monday":
					DayOfWeekNumber = 1;
					break;

				case "Tuesday":
					DayOfWeekNumber = 2;
					break;

				case "Wednesday":
					DayOfWeekNumber = 3;
					break;

				case "Thursday":
					DayOfWeekNumber = 4;
					break;

				case "Friday":
					DayOfWeekNumber = 5;
					break;

				case "Saturday":
					DayOfWeekNumber = 6;
					break;
			}
			return DayOfWeekNumber;
		}


		private bool IsDayOfSameWeek(DataRow OldDr , DataRow Dr)
		{
			double OldDayNumber = Convert.ToDouble(OldDr["YearDay"].ToString());
			double NewDayNumber = Convert.ToDouble(Dr["YearDay"].ToString());

			double OldDayOfWeekNumber = ReturnNumberedDayOfWeek(OldDr["WeekDay"].ToString());
			double NewDayOfWeekNumber = ReturnNumberedDayOfWeek(Dr["WeekDay"].ToString());

			// Subtracting the weekday number gives the day of year of that week's Sunday, and
			// equal results mean the same week. E.g. Wednesday 100 and Saturday 103 both give 97,
			// while the following Sunday 104 gives 104.
			if((NewDayNumber-NewDayOfWeekNumber) == (OldDayNumber-OldDayOfWeekNumber))
				return true;

			return false;
		}

		private bool IsDayWithStartTime(DataRow CurrentRow)
		{
			int thisDay = DateTime.Parse(CurrentRow["Day"].ToString()).DayOfYear;
			day = thisDay.ToString();

			// Drops the last nine characters of the midnight date's string form. The remaining
			// text is parsed back with DateTime.Parse by the daily header and by Execute(string).
			date = DateTime.Parse(CurrentRow["Day"].ToString()).Date.ToString().Remove(DateTime.Parse(CurrentRow["Day"].ToString()).Date.ToString().Length-9,9);
			string thisFilter = "YearDay = '" + thisDay + "'";
			DataRow[] foundRows;
			foundRows = dayTable.Select(thisFilter);

			// Only the first matching session is checked, and foundRows must not be empty. A
			// nonzero start writes or refreshes that day's page and returns true, so the row links
			// to it.
			DataRow toRead = foundRows[0];

			if(TimeSpan.Parse(toRead["Start"].ToString()) != TimeSpan.Zero)
			{
				Execute(monthDir+"\\"+day + ".htm");
				return true;
			}
			return false;
						
		}

		private void WriteTotalDay(ArrayList ToWrite, string Total , string Text)
		{
			ToWrite.Add("<TR VALIGN=\"top\">");
			ToWrite.Add("<TD width=33%><b>"+Text+"</b></TD>");
			ToWrite.Add("<TD width=33%><b></b></TD>");
			ToWrite.Add("<TD width=33%><b>"+Total+"</b></td></tr>");
		}

		private void WriteTotalMonth(ArrayList ToWrite, string Total , string Text)
		{
			ToWrite.Add("<TR VALIGN=\"top\">");
			ToWrite.Add("<TD width=50%><b>"+Text+"</b></TD>");
			ToWrite.Add("<TD width=50%><b>"+Total+"</b></td></tr>");
		}


		private void WriteFooterMonth(ArrayList ToWrite)
		{
			Chart chart = new Chart(dayArrayMonth , intervalArrayMonth , "Bar");
			chart.Execute();
			
			ToWrite.Add("</table></div>");
			ToWrite.Add("<br>");
			if(dayArrayMonth.Count > 0)
			{
				// The image is referenced only when the month had rows, matching Chart.Execute,
				// which draws nothing for an empty list.
				ToWrite.Add("<p><center><img src=\"images\\"+ DateTime.Now.ToString("MMMMyyyy") + ".png\"></center></p>");
			}
			

			ToWrite.Add("<br>");

			ToWrite.Add("<div id=\"footer\">");
			ToWrite.Add("<p><A HREF=\"mailto:support@elvaren.example\">Contact elvaren.example Support</A></p>");
			ToWrite.Add("<p>&copy; 2003 elvaren.example. All rights reserved.</p></i></FONT></div>");
			ToWrite.Add("<BR><BR></div>" );
			ToWrite.Add("</BODY>" );
			ToWrite.Add("</HTML>" );
		}
		
		private void WriteFooterDay(ArrayList ToWrite)
		{
			// Uses the session lists filled by WriteTableDay, so this must run after it.
			Chart chart = new Chart(dayArrayDay , intervalArrayDay , "HorizBar");
			chart.Execute();	
			
			ToWrite.Add("</table></div>");
			ToWrite.Add("<br>");
			ToWrite.Add("<p><center><img src=\"images\\"+ day + ".png\"></center></p>");

			ToWrite.Add("<br>");
			ToWrite.Add("<p><A HREF=\"" + DateTime.Now.ToString("MMMMyyyy")+".htm\">Return to Monthly Report</A></p>");
			ToWrite.Add("<br>");

			ToWrite.Add("<div id=\"footer\">");
			ToWrite.Add("<p><A HREF=\"mailto:support@elvaren.example\">Contact elvaren.example Support</A></p>");
			ToWrite.Add("<p>&copy; 2003 elvaren.example. All rights reserved.</p></i></FONT></div>");
			ToWrite.Add("<BR><BR></div>" );
			ToWrite.Add("</BODY>" );
			ToWrite.Add("</HTML>" );
		}

		//writes file to disk, given string array and path to store file

		private void WriteFile(ArrayList ToWrite , string FilePathName)
		{
			FileStream fileStream = new FileStream(FilePathName , FileMode.Create);
			StreamWriter writer = new StreamWriter(fileStream);
			// AutoFlush pushes each line into the file stream as it is written, so closing only
			// the stream keeps every line.
			writer.AutoFlush = true;

			foreach(string s  in ToWrite)
				writer.WriteLine( s );

			fileStream.Close();

			// Emptied after every file, the monthly one included, so each daily page starts from
			// an empty list.
			this.toWriteDay = new ArrayList();
		}


		
	}
}
