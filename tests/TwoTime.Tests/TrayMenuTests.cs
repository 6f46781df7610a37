/*
 * Each test gets a new HiddenForm built after TempFolder has made the empty temporary folder
 * current, so its schema and log land there. Commands run through Command_Click with the menu item
 * as sender. Results are checked through the tray icon, the Enabled state of the items, and the
 * rows of the log.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace elvaren.TwoTime.Tests
{
	/// <summary>
	/// The tray menu's commands, clicked through HiddenForm.Command_Click as Main builds the form.
	/// </summary>
	public class TrayMenuTests : TempFolder
	{
		private HiddenForm form;

		public TrayMenuTests()
		{
			form = new HiddenForm();
		}

		[Fact]
		public void StartingBuildsTheMenuAndTheLog()
		{
			string[] texts = form.contextMenu1.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
			// Separators appear in the list as "-" entries.
			Assert.Equal(new[] { "&About TwoTime...", "-", "&Start", "St&op", "-", "TwoTime &Report...", "-", "E&xit" }, texts);
			Assert.True(form.startMenu.Enabled);
			Assert.False(form.stopMenu.Enabled);
			Assert.Same(form.stopIcon, form.notifyIcon1.Icon);
			// XmlDatabase's constructor has written the schema and the log before init looks for
			// them, so the report is open at once, on the placeholder row alone.
			Assert.True(form.dailyMenu.Enabled);
			Assert.True(File.Exists("TwoTime.xsd"));
			Assert.Single(form.db.OpenTable().Rows.Cast<DataRow>());
		}

		[Fact]
		public void StartThenStopLogsTheSession()
		{
			form.Command_Click(form.startMenu, EventArgs.Empty);
			Assert.Same(form.recordingIcon, form.notifyIcon1.Icon);
			Assert.False(form.startMenu.Enabled);
			Assert.True(form.stopMenu.Enabled);
			// The report stays disabled for as long as a session is recording.
			Assert.False(form.dailyMenu.Enabled);

			form.Command_Click(form.stopMenu, EventArgs.Empty);
			Assert.Same(form.stopIcon, form.notifyIcon1.Icon);
			Assert.True(form.startMenu.Enabled);
			Assert.False(form.stopMenu.Enabled);
			Assert.True(form.dailyMenu.Enabled);
			DataTable log = form.db.OpenTable();
			// Row 0 is the placeholder; the stopped session follows as row 1, keyed by startTime's
			// string.
			Assert.Equal(2, log.Rows.Count);
			Assert.Equal(form.startTime.ToString(), log.Rows[1]["Day"]);
			Assert.Equal((form.endTime - form.startTime).ToString(), log.Rows[1]["Interval"]);
		}

		[Fact]
		public void TooltipShowsTheElapsedTimeOnlyWhileRecording()
		{
			// Before Start the tooltip is the plain program title. A null MouseEventArgs is
			// passed, since the handler only reads the form's state.
			form.notifyIcon1_MouseMove(form.notifyIcon1, null);
			Assert.Equal("TwoTime v2", form.notifyIcon1.Text);
			form.Command_Click(form.startMenu, EventArgs.Empty);
			form.notifyIcon1_MouseMove(form.notifyIcon1, null);
			// Right after Start the elapsed time is under ten seconds, hence the 00:00:0 prefix.
			Assert.StartsWith("Elapsed Time: \r\n00:00:0", form.notifyIcon1.Text);
		}

		[Fact]
		public void ExitWhileRecordingLogsTheSession()
		{
			form.Command_Click(form.startMenu, EventArgs.Empty);
			// Exit while recording stops the session and writes it, as Stop would.
			form.Command_Click(form.closeMenu, EventArgs.Empty);
			Assert.Same(form.stopIcon, form.notifyIcon1.Icon);
			DataTable log = form.db.OpenTable();
			Assert.Equal(2, log.Rows.Count);
			Assert.Equal((form.endTime - form.startTime).ToString(), log.Rows[1]["Interval"]);
		}

		[Fact]
		public void AboutStaysOpenUntilItsOkButton()
		{
			bool clicked = false;
			// A Windows Forms Timer ticks only while a message loop runs. It fires during the
			// modal About dialog and clicks its OK button. Command_Click returns after that, so
			// clicked is true and no AboutForm stays open.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += (sender, e) =>
			{
				AboutForm about = Application.OpenForms.OfType<AboutForm>().FirstOrDefault();
				if(about != null)
				{
					timer.Stop();
					clicked = true;
					about.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				}
			};
			timer.Start();
			form.Command_Click(form.aboutMenu, EventArgs.Empty);
			Assert.True(clicked);
			Assert.Empty(Application.OpenForms.OfType<AboutForm>());
		}

		public override void Dispose()
		{
			// The form goes first, before the base class restores the folder and deletes it.
			form.Dispose();
			base.Dispose();
		}
	}
}
