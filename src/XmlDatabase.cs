namespace elvaren.TwoTime
{
	/// <summary>
	/// Summary description for XmlDatabase.
	/// </summary>
	public class XmlDatabase : DBase
	{
		/// <summary>
		/// FileName is the month name. The file paths are fixed here for this object's whole
		/// lifetime.
		/// </summary>
		public XmlDatabase(string FileName)
		{
			 //Just names the file reference passed on for data creation
			OpenConnection(FileName);
		}
	}
}
