using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;


namespace elvaren.TwoTime
{
	/// <summary>
	/// Output class converts the report tables into arrays
	/// and then calls charting to output the graphs.
	/// </summary>
	public class Output
	{
		private DataTable newMonthTable;
		private DataTable newDaysTable;

		public Output(DataTable MonthTable, DataTable DaysTable)
		{
			newMonthTable = MonthTable;
			newDaysTable = DaysTable;
		}

		/// <summary>
		/// Draws the month chart first and then a chart for each day. Nothing at all is drawn when
		/// the month table has no rows.
		/// </summary>
		public void Execute()
		{
			//Produce reports ONLY if rows exist
			if(newMonthTable.Rows.Count>0)
			{
				//Create Chart for Month view using tabke converted to arrays
				ArrayList xValues = new ArrayList();
				ArrayList yValues = new ArrayList();
				for(int i = 0; i < newMonthTable.Rows.Count; i++)
				{
					xValues.Add(newMonthTable.Rows[i]["Day"]);
					yValues.Add(newMonthTable.Rows[i]["Interval"]);
				}
				//new chart object into my current mono chart object
				Chart chart = new Chart(xValues,yValues,"Bar");
				chart.Execute();
				//end of month chart and now create daily charts
				
				xValues = new ArrayList();
				yValues = new ArrayList();

				// Runs once per session row. Rows of the same day rebuild the same chart and write
				// the same day-of-year file.
				for(int i = 0; i < newDaysTable.Rows.Count; i++)
				{
					//reset each time in loop to ensure we only get rows of associated day!!
					xValues = new ArrayList();
					yValues = new ArrayList();

					//divide total for each day by using yearDay as a vlaue representing a day
					// this will be used later on to generate the horizontal bars
					Double val = 0;
					// This row's day of year is the key that picks which rows belong in the chart.
					Double i1 = Convert.ToDouble(newDaysTable.Rows[i]["YearDay"]);
					ArrayList arr = new ArrayList();

					//id like to avoid this loop and just do something like
					// if(i!=i) do not count i+=2 do count!!!
					//Loop through days table
					foreach(DataRow r1 in newDaysTable.Rows)
					{
						//Get converted val and set to zero if not matched with i or next row
						val = Convert.ToDouble(r1["YearDay"]);
						// Rows of other days become 0. Day of year starts at 1, so val is nonzero
						// only for rows of the current day.
						if(!val.Equals(i1))
						{
							val = 0;
						}
						//now get next row and check for a match
						//check int to avoid runtime error!!
						if(arr.Count!=0)
						{
							//check if next not null and than check if next is eq i
							//this will add the record need if match exists!!
							Double v1 = 0;
							try
							{
								v1 = Convert.ToDouble(arr[0]);
							}
							catch(Exception e)
							{
								//do nothing its expected when NaN
							}
							if(!v1.Equals(0))
							{
								//get diff if there and if 
								//equals i then do the min calc and add shite to out two arrays!!!
								//save for day interval in another array
								DateTime d0 =DateTime.Parse("1900"+r1["Start"].ToString());

								TimeSpan inter = TimeSpan.Parse(r1["Interval"].ToString());
								xValues.Add(d0);
								yValues.Add(inter);
							}
						}
						//add if matches i to an array that serves as a hack if match exists
						//for the next array
						//Ok we know if we got a match now, so add the match next array
						//val.equals(0) cause currently row is discarded below then use it!!!!
						if(!val.Equals(0)&&arr.Count==0)
						{
							DateTime d1 =DateTime.Parse("1900"+r1["Start"].ToString());
							xValues.Add(d1);
							TimeSpan inter = TimeSpan.Parse(r1["Interval"].ToString());
							yValues.Add(inter);
							//toggle the array null value by adding something to it!!!
							arr.Add("0");
						}
						else
						{
							//match was already added so try toggling the array so it works next time
							arr.Clear();
						}
						
					}

					//Create new chart inside loop with a new yearDay which we use like a primary key
					if(xValues.Count>0)
					{
						// Only days with collected sessions get a chart. Its file is named from
						// the first entry's day of year.
						chart = new Chart(xValues,yValues,"HorizBar");
						chart.Execute();
					}
				}
				
			
			}
			
		}
	}
}
