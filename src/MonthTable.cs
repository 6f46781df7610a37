/*
 * Collapses the raw session rows read by the base class into one row per day. It sums the
 * intervals of consecutive rows that share a day of year, and exposes the result as newTable with
 * the date, total, weekday and day of year. The first raw row is never copied. The loop relies on
 * one day's sessions being adjacent in stored order.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for MonthTable.
	/// </summary>
	public class MonthTable : DBTable
	{
		
		public MonthTable(DBase db) : base(db , "MonthTable")
		{
		}

		public override void CreateTable()
		{
			base.CreateTable ();

			//Create some columns to actually store the values
			DataColumn colDay    = new DataColumn("Day");
			DataColumn colInterval    = new DataColumn("Interval");
			DataColumn colWeek		= new DataColumn("WeekDay");
			DataColumn colYear		= new DataColumn("YearDay");

			dtable.Columns.Add(colDay);
			dtable.Columns.Add(colInterval);
			dtable.Columns.Add(colWeek);
			dtable.Columns.Add(colYear);

			// Rows are later compared as objects, so these two references mark the row to skip
			// (first) and the row that closes out the last day (last).
			DataRow lastRow = origtable.Rows.Count > 0 ? origtable.Rows[origtable.Rows.Count-1] : null;
			DataRow firstRow = origtable.Rows.Count > 0 ? origtable.Rows[0] : null;
			TimeSpan newInterval = TimeSpan.Zero;

			for(int j=0; j < origtable.Rows.Count; j++)
			{
				if(origtable.Rows.Count > 1)
				{
					DataRow oldDr = origtable.Rows[j];

					// Middle rows keep adding to the running sum while the next row is on the same
					// day. On a change of day, the row is added, the day is emitted and the sum is
					// reset. E.g. after the first row, sessions of 1 h and 2 h on one day followed
					// by 30 min on the next give a 3 h row, and the last row then follows.
					if(!oldDr.Equals(lastRow) && !oldDr.Equals(firstRow))
					{
						DataRow dr = origtable.Rows[j+1];
						if( DateTime.Parse(oldDr["Day"].ToString()).DayOfYear == 
							DateTime.Parse(dr["Day"].ToString()).DayOfYear)
						{
							newInterval += TimeSpan.Parse(oldDr["Interval"].ToString());
						}
						else
						{
							newInterval += TimeSpan.Parse(oldDr["Interval"].ToString());

							DataRow newRow = dtable.NewRow();
							newRow[colDay] = DateTime.Parse(oldDr["Day"].ToString()).Date;
							newRow[colInterval] = newInterval;
							newRow[colWeek] = DateTime.Parse(oldDr["Day"].ToString()).DayOfWeek;
							newRow[colYear] = DateTime.Parse(oldDr["Day"].ToString()).DayOfYear;

							dtable.Rows.Add(newRow);

							newInterval = TimeSpan.Zero;
						}
					}
					else
					{
						if(oldDr.Equals(lastRow))
						{
							DataRow dr = origtable.Rows[j-1];
							if(DateTime.Parse(oldDr["Day"].ToString()).DayOfYear == 
								DateTime.Parse(dr["Day"].ToString()).DayOfYear)
							{
								newInterval += TimeSpan.Parse(oldDr["Interval"].ToString());
								DataRow newRow = dtable.NewRow();
								newRow[colDay] = DateTime.Parse(oldDr["Day"].ToString()).Date;
								newRow[colInterval] = newInterval;
								newRow[colWeek] = DateTime.Parse(oldDr["Day"].ToString()).DayOfWeek;
								newRow[colYear] = DateTime.Parse(oldDr["Day"].ToString()).DayOfYear;

								dtable.Rows.Add(newRow);
							}
							else
							{
								// The last row, alone on its day, is emitted with only its own
								// interval, since the sum was reset when the previous day closed.
								DataRow newRow = dtable.NewRow();
								newRow[colDay] = DateTime.Parse(oldDr["Day"].ToString()).Date;
								newRow[colInterval] = TimeSpan.Parse(oldDr["Interval"].ToString());
								newRow[colWeek] = DateTime.Parse(oldDr["Day"].ToString()).DayOfWeek;
								newRow[colYear] = DateTime.Parse(oldDr["Day"].ToString()).DayOfYear;

								dtable.Rows.Add(newRow);
							}
						}
					}
				}
			}
			newTable = dtable;
		}

		public DataTable newTable;




	}
}
