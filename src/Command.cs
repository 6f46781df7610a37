namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for Command.
	/// </summary>
	public interface Command
	{
		/// <summary>
		/// Runs the action bound to a menu item; called from the form's shared click handler.
		/// </summary>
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
