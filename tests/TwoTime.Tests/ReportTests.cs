/*
 * Writes sessions into this month's log, then either clicks the report command on a HiddenForm and
 * reads the cells of the HTML pages under the month folder, or builds DayTable and MonthTable
 * directly and checks their rows. Dates are taken from the first Saturday of the current month, so
 * every session falls in this month. The expected month page puts a weekly total after the
 * Saturday, so a week there ends on Saturday.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace elvaren.TwoTime.Tests
{
	/// <summary>
	/// "TwoTime Report..." and the tables that it is built from.
	/// </summary>
	public class ReportTests : TempFolder
	{
		private DateTime saturday, sunday, tuesday;

		public ReportTests()
		{
			// Starting from the 1st and adding at most six days puts Saturday on day 1 to 7 and
			// Tuesday on day 4 to 10. For example, if the 1st is a Wednesday, the dates are the
			// 4th, 5th and 7th.
			saturday = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			while(saturday.DayOfWeek != DayOfWeek.Saturday)
			{
				saturday = saturday.AddDays(1);
			}
			sunday = saturday.AddDays(1);
			tuesday = saturday.AddDays(3);
		}

		/// <summary>
		/// Two sessions on a Saturday, then a week that a Sunday starts, with two days.
		/// </summary>
		private void WriteWeeks(XmlDatabase db)
		{
			// Saturday sums to 1:00 + 0:30 = 1:30, which is its own week. The next week is 2:00 +
			// 0:45 = 2:45, and the month is 4:15.
			db.WriteTable(saturday.AddHours(9), TimeSpan.FromHours(1));
			db.WriteTable(saturday.AddHours(14), TimeSpan.FromMinutes(30));
			db.WriteTable(sunday.AddHours(10), TimeSpan.FromHours(2));
			db.WriteTable(tuesday.AddHours(8), TimeSpan.FromMinutes(45));
		}

		/// <summary>
		/// The text of each table cell of a page, without its markup.
		/// </summary>
		private string[] Cells(string page)
		{
			string html = File.ReadAllText(Path.Combine(monthDir, page));
			// The pattern matches a cell that opens with "<TD width=N%>" and closes with the
			// nearest </td> or </th>, in either case. Any inner tags are stripped and the text
			// trimmed, so empty cells come back as "".
			return Regex.Matches(html, "<TD width=\\d+%>(.*?)</t[dh]>", RegexOptions.IgnoreCase)
				.Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]*>", "").Trim()).ToArray();
		}

		[Fact]
		public void ReportWritesTheMonthAndDayPagesWithTheirCharts()
		{
			WriteWeeks(Log());
			HiddenForm form = new HiddenForm();
			form.Command_Click(form.dailyMenu, EventArgs.Empty);
			form.Dispose();

			Assert.Equal(new[] {
				saturday.ToShortDateString(), "01:30:00", "WEEKLY TOTAL", "01:30:00",
				sunday.ToShortDateString(), "02:00:00", tuesday.ToShortDateString(), "00:45:00", "WEEKLY TOTAL", "02:45:00",
				"MONTHLY TOTAL", "04:15:00" }, Cells(DateTime.Now.ToString("MMMMyyyy") + ".htm"));
			// A day page lists start, stop and interval for each session, then a DAILY TOTAL row
			// whose middle cell is empty.
			Assert.Equal(new[] {
				"09:00:00", "10:00:00", "01:00:00", "14:00:00", "14:30:00", "00:30:00", "DAILY TOTAL", "", "01:30:00" },
				Cells(saturday.DayOfYear + ".htm"));
			Assert.Equal(new[] { "08:00:00", "08:45:00", "00:45:00", "DAILY TOTAL", "", "00:45:00" }, Cells(tuesday.DayOfYear + ".htm"));
			// The month page and each day page, Sunday's too, embed a PNG named after the page
			// from the images folder, written with a backslash.
			foreach(string page in new[] { DateTime.Now.ToString("MMMMyyyy"), "" + saturday.DayOfYear, "" + sunday.DayOfYear, "" + tuesday.DayOfYear })
			{
				Assert.Contains("<img src=\"images\\" + page + ".png\">", File.ReadAllText(Path.Combine(monthDir, page + ".htm")));
				Assert.True(File.Exists(Path.Combine(monthDir, "images", page + ".png")), page);
			}
			Assert.True(File.Exists(Path.Combine(monthDir, "TwoTime.css")));
		}

		[Fact]
		public void ReportListsASessionThatRunsPastMidnight()
		{
			// The session starts at 23:30 and lasts an hour. It stays on Saturday's page, with its
			// stop shown as 00:30:00.
			Log().WriteTable(saturday.AddHours(23.5), TimeSpan.FromHours(1));
			HiddenForm form = new HiddenForm();
			form.Command_Click(form.dailyMenu, EventArgs.Empty);
			form.Dispose();

			Assert.Equal(new[] { "23:30:00", "00:30:00", "01:00:00", "DAILY TOTAL", "", "01:00:00" }, Cells(saturday.DayOfYear + ".htm"));
		}

		[Fact]
		public void DayTableSkipsThePlaceholderAndComputesStop()
		{
			XmlDatabase db = Log();
			db.WriteTable(saturday.AddHours(9.5), TimeSpan.FromMinutes(75));
			// The log's placeholder row is left out, so Single sees the one session. Stop is 9:30
			// + 1:15 = 10:45, and YearDay is held as a string.
			DayTable days = new DayTable(db);
			days.CreateTable();

			DataRow session = days.newTable.Rows.Cast<DataRow>().Single();
			Assert.Equal(saturday.ToString(), session["Day"]);
			Assert.Equal("09:30:00", session["Start"]);
			Assert.Equal("10:45:00", session["Stop"]);
			Assert.Equal("01:15:00", session["Interval"]);
			Assert.Equal("" + saturday.DayOfYear, session["YearDay"]);
		}

		[Fact]
		public void MonthTableSumsEachDayWithItsWeekDayAndYearDay()
		{
			XmlDatabase db = Log();
			WriteWeeks(db);
			MonthTable month = new MonthTable(db);
			month.CreateTable();
			// Each row joins the day's midnight as a string, the day's total, the weekday name and
			// the day of the year.
			Assert.Equal(new[] {
				saturday + " 01:30:00 Saturday " + saturday.DayOfYear, sunday + " 02:00:00 Sunday " + sunday.DayOfYear,
				tuesday + " 00:45:00 Tuesday " + tuesday.DayOfYear },
				month.newTable.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));

			// The last session now shares its day with the one before it.
			db.WriteTable(tuesday.AddHours(15), TimeSpan.FromMinutes(15));
			// Rebuilding on the same instance picks up the new row, so Tuesday becomes 0:45 + 0:15
			// = 1:00.
			month.CreateTable();
			Assert.Equal(new[] { "01:30:00", "02:00:00", "01:00:00" }, month.newTable.Rows.Cast<DataRow>().Select(r => r["Interval"]));
		}

		[Fact]
		public void ReportOnALogWithoutSessionsIsEmpty()
		{
			// A fresh log holds only the placeholder, so the month page has no cells and no chart
			// image.
			HiddenForm form = new HiddenForm();
			form.Command_Click(form.dailyMenu, EventArgs.Empty);
			Assert.Empty(Cells(DateTime.Now.ToString("MMMMyyyy") + ".htm"));
			Assert.DoesNotContain("<img", File.ReadAllText(Path.Combine(monthDir, DateTime.Now.ToString("MMMMyyyy") + ".htm")));

			// A log whose rows, the placeholder too, were all removed.
			File.WriteAllText(form.db.xmlFileName, "<ElvaRen />");
			// Deleting the page makes the next assertion read a page written by the second click,
			// on a log file holding just an empty root.
			File.Delete(Path.Combine(monthDir, DateTime.Now.ToString("MMMMyyyy") + ".htm"));
			form.Command_Click(form.dailyMenu, EventArgs.Empty);
			form.Dispose();
			Assert.Empty(Cells(DateTime.Now.ToString("MMMMyyyy") + ".htm"));
		}

		[Fact]
		public void ReportEndsARunningSessionAndIncludesIt()
		{
			// Asking for a report while recording ends the session: the icon and menu states are
			// back to stopped, and today's row carries endTime - startTime.
			HiddenForm form = new HiddenForm();
			form.Command_Click(form.startMenu, EventArgs.Empty);
			form.Command_Click(form.dailyMenu, EventArgs.Empty);
			Assert.Same(form.stopIcon, form.notifyIcon1.Icon);
			Assert.True(form.startMenu.Enabled);
			Assert.False(form.stopMenu.Enabled);
			form.Dispose();

			string interval = (form.endTime - form.startTime).ToString();
			Assert.Equal(new[] { DateTime.Today.ToShortDateString(), interval, "WEEKLY TOTAL", interval, "MONTHLY TOTAL", interval },
				Cells(DateTime.Now.ToString("MMMMyyyy") + ".htm"));
			Assert.Equal(interval, Cells(DateTime.Today.DayOfYear + ".htm").Last());
		}
	}
}
