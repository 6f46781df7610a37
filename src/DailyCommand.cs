using System;
using System.Windows.Forms;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Command to create the daily report.
	/// </summary>
	public class DailyCommand : Command
	{	
		private HiddenForm mForm;
		/// <summary>
		/// A running session is ended first, so the charts include it, and the menus go back to the
		/// stopped state. The cast below requires db to be an XmlDatabase.
		/// </summary>
		public void Execute() 
		{
			//write off latest data if stop is enabled
			if(mForm.stopMenu.Enabled)
			{
				//disable stop menu
				mForm.stopMenu.Enabled = false;
				mForm.startMenu.Enabled = true;
				//Change icon
				mForm.notifyIcon1.Icon = mForm.stopIcon;
				//capture stop time
				mForm.endTime = DateTime.Now;
				//get interval time and write it off
				TimeSpan interval = mForm.endTime - mForm.startTime;
				((XmlDatabase)mForm.db).CheckFileExistence();
				mForm.db.WriteTable(mForm.startTime,interval);
			}
			
			//Create specific reports using whatever database
			DayTable dT = new DayTable(mForm.db);
			dT.CreateTable();
			System.Data.DataTable daytable = dT.newTable;
			
			
			MonthTable mT = new MonthTable(mForm.db);
			mT.CreateTable();
			System.Data.DataTable monthtable = mT.newTable;
			
			//Output to Graphical form i.e. Chart
			Output output = new Output(monthtable,daytable);
			// The month table feeds the daily-totals chart and the day table feeds the per-session
			// charts. Output draws nothing when the month table has no rows.
			output.Execute();
			
			
		}

		//Constructor takes the Form as a parameter.
		public DailyCommand(HiddenForm MForm) 
		{
			mForm = MForm;
		}
	}
}
