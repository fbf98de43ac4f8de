using System;
using System.IO;

namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// Writes one output file line by line. print and outputClose on a file that was never opened
	/// do nothing.
	/// </summary>
	public class abmBioLayerNeuralFile
	{
		private StreamWriter output = null;
		
		/// <summary>
		/// Creates or overwrites the file; a file still open from before is closed first. False when
		/// the file cannot be created.
		/// </summary>
		public bool open(string path)
		{
			outputClose();
			try
			{
				output = new StreamWriter(path, false);
				return true;
			}
			catch (Exception)
			{
				output = null;
				return false;
			}
		}
		
		/// <summary>
		/// Writes s and a line end (CR LF); false when no file is open or the write fails.
		/// </summary>
		public bool print(string s)
		{
			if (output == null) return false;
			try
			{
				output.Write(s + "\r\n");
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Closes the file; true when nothing was open. False when the close fails.
		/// </summary>
		public bool outputClose()
		{
			if (output == null) return true;
			try
			{
				output.Close();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				output = null;
			}
		}
	}
}
