using System.Windows.Forms;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Base Menu class that holds and executes
	/// commands.
	/// </summary>
	public class CommandMenu : System.Windows.Forms.MenuItem,CommandHolder
	{
		/// <summary>
		/// Null until setCommand is called; every clickable item needs one before it is clicked.
		/// </summary>
		Command command;

		public Command getCommand()
		{
			return command;
		}

		public void setCommand(Command cmd)
		{
			command = cmd;
		}

		public CommandMenu(string name) : base(name)
		{
		}

		/// <summary>
		/// With no name the item gets the text "-", which the menu draws as a separator line.
		/// </summary>
		public CommandMenu() : base("-")
		{}

	}
}
