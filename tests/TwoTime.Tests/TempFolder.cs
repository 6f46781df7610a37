using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace elvaren.TwoTime.Tests
{
	/// <summary>
	/// The program writes to the current folder, so each test runs in a fresh temporary folder
	/// made current.
	/// </summary>
	public class TempFolder : IDisposable
	{
		private string previous = Directory.GetCurrentDirectory();
		protected string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		protected string monthDir;

		public TempFolder()
		{
			monthDir = Path.Combine(folder, DateTime.Now.ToString("MMMMyyyy"));
			Directory.CreateDirectory(folder);
			Directory.SetCurrentDirectory(folder);
		}

		/// <summary>
		/// This month's log, as the program keeps it.
		/// </summary>
		protected XmlDatabase Log()
		{
			return new XmlDatabase(DateTime.Now.ToString("MMMM"));
		}

		public virtual void Dispose()
		{
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(folder, true);
		}
	}
}
