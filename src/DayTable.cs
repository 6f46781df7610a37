using System;
using System.Data;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for DayTable.
	/// </summary>
	public class DayTable : DBTable
	{
		/// <summary>
		/// One row per logged session: date, duration, start and stop time of day, and day of year.
		/// The day of year groups sessions per chart.
		/// </summary>
		public DataTable newTable;

		public DayTable(DBase db) : base(db,"DayTable")
		{}

		//Overrided method that inherits from DBTable
		public override void CreateTable()
		{
			//call base class to create dd day and create datatable
			base.CreateTable();

			//Create columns for final output db
			DataColumn day = new DataColumn("Day");
			DataColumn interval = new DataColumn("Interval");
			DataColumn start = new DataColumn("Start");
			DataColumn stop = new DataColumn("Stop");
			DataColumn yearDay = new DataColumn("YearDay");
			// The columns have no DataType, so they default to string and hold each value's
			// ToString text. Readers parse them back.
			dtable.Columns.Add(day);
			dtable.Columns.Add(interval);
			dtable.Columns.Add(start);
			dtable.Columns.Add(stop);
			dtable.Columns.Add(yearDay);

			//Create new date ranges for the Graph to represent on axis
			//as times spaned
			TimeSpan ts, ts1, ts2;
			//remove stupid first row xmldoc puts in!!
			DataRow r1 = origtable.Rows.Count > 0 ? origtable.Rows[0] : null;
			// The first stored row is skipped by reference, so a file of three rows yields two
			// sessions.
			foreach(DataRow r in origtable.Rows)
			{
				if(!r.Equals(r1))
				{
					ts1 =DateTime.Parse(r["Day"].ToString()).TimeOfDay;
					ts = TimeSpan.Parse(r["Interval"].ToString());
					// Stop is start plus duration, for example 09:30 + 01:15 = 10:45. A session
					// that runs past midnight gives a value of one day or more.
					ts2 = ts1+ts;
					DataRow newRow = dtable.NewRow();
					newRow[day] = DateTime.Parse(r["Day"].ToString()).Date;
					newRow[interval] = ts;
					newRow[start] = ts1;
					newRow[stop] =ts2;
					newRow[yearDay] = DateTime.Parse(r["Day"].ToString()).DayOfYear;
					dtable.Rows.Add(newRow);
				}
			}

			//Now just set the new days table to the new table in base class
			//So Bar Charts can be created from the days table
			newTable = dtable;
		}
	}
}
