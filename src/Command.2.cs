namespace elvaren.TwoTime
{
	/// <summary>
	/// Command structure for the different commands at the system tray
	/// </summary>
	public interface Command
	{
		void Execute();
	}

	/// <summary>
	/// Simple typed interface
	/// </summary>
	public interface CommandHolder
	{
		Command getCommand();
		void    setCommand(Command cmd);
	}
}
