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
}
