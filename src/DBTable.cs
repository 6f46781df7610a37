using System;
using System.Data;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for DBTable.
	/// </summary>
	public class DBTable
	{
		//Since multiple tables will exist later inherit from this class
		protected string tableName;
		protected DataTable dtable;
		protected DataTable origtable;
		private DBase db;

		public DBTable(DBase datab, string tb_Name)
		{
			db = datab;
			tableName = tb_Name;
		}

		//virtual method so base class create db and opens orig doc
		public virtual void CreateTable()
		{
			// Errors are only written to the console. The derived class then works with whatever
			// origtable and dtable hold.
			try
			{
				//Open a doc to create the tables from!
				origtable = db.OpenTable();
				//Create new table -- overrided in child -- if nothing else we flush for next call
				dtable = new DataTable(tableName);
				dtable.Clear();
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}
}
