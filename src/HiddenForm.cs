using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for HiddenForm.
	/// </summary>
	public class HiddenForm : System.Windows.Forms.Form
	{
		//Componenets
		public NotifyIcon notifyIcon1;
		public ContextMenu contextMenu1;
		private CommandMenu splitter1;
		private CommandMenu splitter2;
		private CommandMenu splitter3;
		//Icons
		public Icon recordingIcon;
		public Icon stopIcon;
		//Menus that hold commands
		public CommandMenu closeMenu;
		public CommandMenu startMenu;
		public CommandMenu stopMenu;
		public CommandMenu dailyMenu;
		public CommandMenu aboutMenu;
		//Time logging
		public DateTime startTime;
		public DateTime endTime;
		//Db for processing xml
		public DBase db;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Form that is never seen and owns the tray icon and its menu; it keeps the message loop
		/// alive. It sits off-screen at -2000,-2000 and stays off the taskbar.
		/// </summary>
		public HiddenForm()
		{
			InitializeComponent();
			// init must follow InitializeComponent, because it sets notifyIcon1's icon and fills
			// contextMenu1, and both are created there.
			init();
		}

		//Create icons and add commands to menus
		public void init()
		{
			// Get the current assembly.	 
			System.Reflection.Assembly thisAssembly = this.GetType().Assembly;

			// Obtain a reference to the embedded .ico file as a stream,
			// and set the new icon for this form.
			try 
			{
				// The names must match the embedded resource names exactly. If one is missing, the
				// error is shown and that icon stays null.
				recordingIcon = new 
					Icon (EmbeddedResources.ReturnEmbeddedResource(thisAssembly, "elvaren.TwoTime.ResourceIcons.TwoTimeStart.ico"));
				stopIcon = new 
					Icon (EmbeddedResources.ReturnEmbeddedResource(thisAssembly, "elvaren.TwoTime.ResourceIcons.TwoTimeStop.ico"));
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		
			//Set default icon to stop
			notifyIcon1.Icon = stopIcon;

			//Create commands
			EventHandler handler = new EventHandler(this.Command_Click);
			
			//close
			this.closeMenu = new CommandMenu("E&xit");
			this.closeMenu.setCommand(new CloseCommand(this));
			this.closeMenu.Click += handler;

			//start
			this.startMenu = new CommandMenu("&Start");
			this.startMenu.setCommand(new StartCommand(this));
			this.startMenu.Click += handler;

			//stop
			this.stopMenu = new CommandMenu("St&op");
			this.stopMenu.setCommand(new StopCommand(this));
			this.stopMenu.Click += handler;

			//create line report
			this.dailyMenu = new CommandMenu("TwoTime &Report...");
			this.dailyMenu.setCommand(new DailyCommand(this));
			this.dailyMenu.Click += handler;

			//about
			this.aboutMenu = new CommandMenu("&About TwoTime...");
			this.aboutMenu.setCommand(new AboutCommand(this));
			this.aboutMenu.Click += handler;

			//create right click menu
			this.contextMenu1.MenuItems.AddRange(new CommandMenu[]{aboutMenu,splitter1,startMenu,this.stopMenu,splitter2,dailyMenu,splitter3,closeMenu});

			//Create Db type - this way maybe I can add more dbs for more reports if need
			db = new XmlDatabase(DateTime.Now.ToString("MMMM"));
			
			//Set some default menus on and off
			this.stopMenu.Enabled = false;
			// The report stays disabled unless both the schema and this month's log file exist,
			// because reading either would otherwise fail.
			this.dailyMenu.Enabled = false;

			//Fiddle the dailyReport Enabled if no files exist
			if(File.Exists("TwoTime.xsd")&& File.Exists(db.xmlFileName))
			{
				this.dailyMenu.Enabled = true;
			}
		}

		/// <summary>
		/// Instace that implemets the command pattern using
		/// context Menus in addition to form base click event.
		/// </summary>
		/// <param name="sender">object that called this (CommandMenu).</param>
		/// <param name="e">Click event</param>
		public void Command_Click(object sender, EventArgs e)
		{
			// Every menu item shares this handler. sender must implement CommandHolder and already
			// hold a command.
			Command cmd = ((CommandHolder)sender).getCommand();
			cmd.Execute();
		}

		//When mouse is moved over the hidden form then change the tooltip!!
		public void notifyIcon1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//get the Interval time to work off of by getting the timestamp from when process was started
			TimeSpan interval = DateTime.Now - this.startTime;
			// The current icon tells recording from stopped. Elapsed time is only shown while
			// recording, because startTime has no meaning before the first Start.
			if(this.notifyIcon1.Icon == this.recordingIcon)
			{
				this.notifyIcon1.Text = "Elapsed Time: \r\n"+interval.ToString();
			}
			else
			{
				this.notifyIcon1.Text = "TwoTime v2";
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// The tray icon is disposed explicitly so it leaves the notification area at exit.
			this.notifyIcon1.Dispose();
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HiddenForm));
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.splitter1 = new elvaren.TwoTime.CommandMenu();
			this.splitter2 = new elvaren.TwoTime.CommandMenu();
			this.splitter3 = new elvaren.TwoTime.CommandMenu();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			// 
			// splitter1
			// 
			this.splitter1.Index = -1;
			this.splitter1.Text = "-";
			// 
			// splitter2
			// 
			this.splitter2.Index = -1;
			this.splitter2.Text = "-";
			// 
			// splitter3
			// 
			this.splitter3.Index = -1;
			this.splitter3.Text = "-";
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenu = this.contextMenu1;
			this.notifyIcon1.Text = "elvaren.TwoTime";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseMove);
			// 
			// HiddenForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(-2000, -2000);
			this.Name = "HiddenForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			// Run shows this form, which is why it is placed off-screen; Application.Exit ends the
			// loop.
			Application.Run(new HiddenForm());
		}
	}

}
