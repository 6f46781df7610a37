using System.IO;
using System.Reflection;
using System;

namespace elvaren.TwoTime
{
	/// <summary>
	/// Reads embedded resources out of the assembly,
	/// either as a stream or written to a directory.
	/// </summary>
	public class EmbeddedResources
	{
		//prefix is the location string
		//directory is the current dir path
		public static void WriteEmbeddedResources(Assembly assembly,string prefix, string directory)
		{
			//Create the directory if it does'nt exist
			if (!Directory.Exists(directory))
				Directory.CreateDirectory(directory);
			//Pull out names of embedded resouces as an array
			string[] names = assembly.GetManifestResourceNames();
			//Now loop each resource and write it to directory top
			foreach (string name in names)
				//Make sure it begins with a prefix
				if (name.StartsWith(prefix))
					//Outputs the name stripping of the prefix
					WriteEmbeddedResource(assembly, name, directory, name.Substring(prefix.Length + 1));
		}

		//uses final real name to scrape the file we want
		public static void WriteEmbeddedResource(Assembly assembly, string name, string directory, string filename)
		{
			//Just for storing the data temporarily
			byte[] buf = new byte[512];
			// Copies in 512-byte chunks until Read returns 0. count limits each write to the bytes
			// actually read, so 1300 bytes go out as 512 + 512 + 276. Both streams are closed
			// here.
			int count = 0;

			//Get a stream from assembly
			Stream strm = assembly.GetManifestResourceStream(name);
			//Create a filestream for output to current dir
			Stream file = File.Open(Path.Combine(directory, filename), FileMode.Create);
			//finnaly read and write to file
			try
			{
				//read in from stream buf 512 at a time
				while ((count = strm.Read(buf, 0, buf.Length)) > 0)
					//drain-pipe buf 0 to size to out file
					file.Write(buf, 0, count);
			}
			finally
			{
				//finally close the stream
				//Clean up objects
				file.Close();
				strm.Close();
			}
		}

		/// <summary>
		/// Retrieve the embedded resource of the given name as a stream.
		/// </summary>
		/// <param name="assembly">Assembly holding the resource.</param>
		/// <param name="name">Full name of the resource.</param>
		/// <returns>The resource stream.</returns>
		public static System.IO.Stream ReturnEmbeddedResource(Assembly assembly, string name)
		{
			// Returns null when no resource has exactly this name, which is the default namespace,
			// then the folder, then the file name. The caller owns the returned stream.
			return assembly.GetManifestResourceStream(name);
		}
	}
}
