using System;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// Settings of the main window: the size frames are shrunk to before their signature, and the
	/// names of the key and source library files in the data folder.
	/// </summary>
	public class GlobalConfig
	{
		public int normalizedW = 100;
		public string keyFileName = "key.txt";
		public string sourceFileName = "source.txt";
	}
}
