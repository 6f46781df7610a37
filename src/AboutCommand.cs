namespace elvaren.TwoTime
{
	/// <summary>
	/// Command to display the About window
	/// when selected from the context menu.
	/// </summary>
	public class AboutCommand : Command
	{	
		private HiddenForm mForm;
		public void Execute() 
		{
			//Show About Form
			AboutForm about = new AboutForm();
			// ShowDialog is modal, so this call returns only once the About window has closed.
			about.ShowDialog();
			about.Dispose();
		}

		//Constructor takes the Form as a parameter.
		public AboutCommand(HiddenForm MForm) 
		{
			mForm = MForm;
		}
	}
}
