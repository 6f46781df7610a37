/*
 * Checks this month's log in the temporary folder: CheckFileExistence restores the schema and the
 * log separately, and WriteTable appends sessions after the placeholder row.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace elvaren.TwoTime.Tests
{
	/// <summary>
	/// The month's log that Start, Stop and Exit write through.
	/// </summary>
	public class XmlDatabaseTests : TempFolder
	{
		[Fact]
		public void CheckFileExistenceWritesOnlyWhatIsMissing()
		{
			XmlDatabase db = Log();
			db.WriteTable(DateTime.Now, TimeSpan.FromHours(1));

			// Only the schema is gone, so the log keeps its placeholder and session.
			File.Delete("TwoTime.xsd");
			db.CheckFileExistence();
			Assert.True(File.Exists("TwoTime.xsd"));
			Assert.Equal(2, db.OpenTable().Rows.Count);

			// The marker shows an existing schema is left as it is. The log, recreated, holds just
			// a zero-interval placeholder.
			File.AppendAllText("TwoTime.xsd", "<!-- kept -->");
			File.Delete(db.xmlFileName);
			db.CheckFileExistence();
			Assert.EndsWith("<!-- kept -->", File.ReadAllText("TwoTime.xsd"));
			DataTable log = db.OpenTable();
			Assert.Equal(1, log.Rows.Count);
			Assert.Equal(TimeSpan.Zero.ToString(), log.Rows[0]["Interval"]);
		}

		[Fact]
		public void WriteTableAppendsToTheRowsAlreadyThere()
		{
			XmlDatabase db = Log();
			DateTime first = DateTime.Today.AddHours(9);
			DateTime second = DateTime.Today.AddHours(13);
			db.WriteTable(first, TimeSpan.FromMinutes(30));
			db.WriteTable(second, TimeSpan.FromMinutes(45));

			DataTable log = db.OpenTable();
			// The rows are the placeholder, then both sessions in the order written.
			Assert.Equal(3, log.Rows.Count);
			Assert.Equal(first.ToString(), log.Rows[1]["Day"]);
			Assert.Equal("00:30:00", log.Rows[1]["Interval"]);
			Assert.Equal(second.ToString(), log.Rows[2]["Day"]);
			Assert.Equal("00:45:00", log.Rows[2]["Interval"]);
		}
	}
}
