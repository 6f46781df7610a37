using System;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for StartCommand.
	/// </summary>
	public class StartCommand : Command
	{
		private HiddenForm mForm;

		public void Execute()
		{
			mForm.notifyIcon1.Icon = mForm.recordingIcon;
			mForm.stopMenu.Enabled = true;
			mForm.startMenu.Enabled = false;
			mForm.startTime = DateTime.Now;
		}

		public StartCommand(HiddenForm MForm)
		{
			mForm = MForm;
		}
	}
}
