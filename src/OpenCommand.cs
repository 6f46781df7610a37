namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for OpenCommand.
	/// </summary>
	public class OpenCommand : Command
	{
		private HiddenForm mForm;

		public void Execute()
		{
		}

		public OpenCommand(HiddenForm MForm)
		{
			mForm = MForm;
		}
	}
}
