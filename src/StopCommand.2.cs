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
			mForm.notifyIcon1.Icon = mForm.stopIcon;
			mForm.endTime = DateTime.Now;
			TimeSpan ts = mForm.endTime - mForm.startTime;
			((XmlDatabase)mForm.db).CheckFileExistence();
			mForm.db.WriteTable(mForm.startTime, ts);

			mForm.stopMenu.Enabled = false;
			mForm.startMenu.Enabled = true;
			mForm.dailyMenu.Enabled = true;
		}

		public StopCommand(HiddenForm MForm)
		{
			mForm = MForm;
		}
	}
}
