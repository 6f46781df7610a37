using System;
using System.Windows.Forms;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for CloseCommand.
	/// </summary>
	public class CloseCommand : Command
	{
		private HiddenForm mForm;
		/// <summary>
		/// A session still running (Stop is enabled) is logged before exit, so quitting does not
		/// lose it.
		/// </summary>
		public void Execute() 
		{
			//write off data if stop is enabled
			if(mForm.stopMenu.Enabled)
			{
				//Change icon
				mForm.notifyIcon1.Icon = mForm.stopIcon;
				//capture stop time
				mForm.endTime = DateTime.Now;
				//get interval time and write it off
				TimeSpan interval = mForm.endTime - mForm.startTime;
				mForm.db.WriteTable(mForm.startTime,interval);
				
				//Enable Report
				mForm.dailyMenu.Enabled = true;
			}
			//close down
			Application.Exit();
		}

		//Constructor takes the Form as a parameter.
		public CloseCommand(HiddenForm MForm) 
		{
			mForm = MForm;
		}
	}
}
