using System;
using System.Data;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for MonthTable.
	/// </summary>
	public class MonthTable : DBTable
	{
		/// <summary>
		/// One row per calendar date, holding the summed durations. Rows must arrive grouped by
		/// date, since only the last output row is compared.
		/// </summary>
		public DataTable newTable;

		public MonthTable(DBase db) : base(db,"MonthTable"){}

		public override void CreateTable()
		{
			base.CreateTable();
			//Create columns
			DataColumn dd = new DataColumn("Day");
			DataColumn interval = new DataColumn("Interval");
			dtable.Columns.Add(dd);
			dtable.Columns.Add(interval);

			//Only enumerate if rows exist!
			if(origtable.Rows.Count > 1)
			{
				//Add rows
				DateTime date = DateTime.Parse(origtable.Rows[0]["Day"].ToString());
				// Rows[0] seeds the output and is skipped in the loop below. With fewer than two
				// stored rows the table stays empty.
				DateTime nextDate = DateTime.Parse(origtable.Rows[1]["Day"].ToString());
				TimeSpan interv = TimeSpan.Parse(origtable.Rows[0]["Interval"].ToString());
				//Add first row since loop needs something to compare
				DataRow nextRow = dtable.NewRow();
				nextRow[dd] = date.Date;
				nextRow[interval] = interv;
				dtable.Rows.Add(nextRow);

				foreach(DataRow r in origtable.Rows)
				{
					if(!r.Equals(origtable.Rows[0]))
					{
						date = DateTime.Parse(r["Day"].ToString());
						interv = TimeSpan.Parse(r["Interval"].ToString());
						// A row on the same date as the last output row adds to its total, so 1:00
						// and 0:30 on one day give 1:30. A row on any other date starts a new day.
						if(DateTime.Parse(dtable.Rows[dtable.Rows.Count-1]["Day"].ToString()).Date.Equals(date.Date))
						{
							TimeSpan total = TimeSpan.Parse(dtable.Rows[dtable.Rows.Count-1]["Interval"].ToString());
							dtable.Rows[dtable.Rows.Count-1]["Interval"]=total.Add(interv);
						}
						else
						{
							DataRow theNextRow = dtable.NewRow();
							theNextRow[dd] = date.Date;
							theNextRow[interval] = interv;
							dtable.Rows.Add(theNextRow);
						}
					}
				}
			}
			//Produce new table
			newTable = dtable;
		}
	}
}
