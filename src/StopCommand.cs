using System;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for StopCommand.
	/// </summary>
	public class StopCommand : Command
	{
		private HiddenForm mForm;
		public void Execute() 
		{
			//disable the stop menu and enable startMenu
			mForm.stopMenu.Enabled = false;
			mForm.startMenu.Enabled = true;

			//Change icon
			mForm.notifyIcon1.Icon = mForm.stopIcon;

			//capture stop time
			mForm.endTime = DateTime.Now;
			//get interval time and write it off
			TimeSpan interval = mForm.endTime - mForm.startTime;
			// The session is stored under its start time, so one that crosses midnight counts
			// wholly toward the day it started.
			((XmlDatabase)mForm.db).CheckFileExistence();
			mForm.db.WriteTable(mForm.startTime,interval);
			
			//Enable Report
				mForm.dailyMenu.Enabled = true;
		}

		//Constructor takes the Form as a parameter.
		public StopCommand(HiddenForm MForm) 
		{
			mForm = MForm;
		}
	}
}
