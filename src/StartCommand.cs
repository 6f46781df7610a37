using System;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for StartCommand.
	/// </summary>
	public class StartCommand : Command
	{
		private HiddenForm mForm;
		/// <summary>
		/// The report is disabled while recording. Stop or Exit later logs the session, timed from
		/// the startTime set here.
		/// </summary>
		public void Execute() 
		{
			//enable the stop menu and disable startMenu
			mForm.stopMenu.Enabled = true;
			mForm.startMenu.Enabled = false;
			mForm.dailyMenu.Enabled =false;

			//Change icon
			mForm.notifyIcon1.Icon = mForm.recordingIcon;

			//Get start time of exeucution
			mForm.startTime = DateTime.Now;
		}

		//Constructor takes the Form as a parameter.
		public StartCommand(HiddenForm MForm) 
		{
			mForm = MForm;
		}
	}
}
