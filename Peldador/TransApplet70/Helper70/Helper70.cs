using System;
using System.IO;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Helper70
{
	/// <summary>
	/// File name helpers, file save and open, and messages to a RichTextBox.
	/// </summary>
	public class Helper70
	{
		RichTextBox display;

		public Helper70(RichTextBox display1)
		{
			display = display1;
		}

		/// <summary>
		/// The folder of an existing file, ending with a separator; "" when the file does not exist.
		/// </summary>
		public string getDirectory(string path)
		{
			if (!File.Exists(path)) { return ""; }
			FileInfo fi = new FileInfo(path);
			return fi.DirectoryName + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// The name of an existing file; "" when the file does not exist.
		/// </summary>
		public string getFileName(string path)
		{
			if (!File.Exists(path)) { return ""; }
			FileInfo fi = new FileInfo(path);
			return fi.Name;
		}

		/// <summary>
		/// The file name without its last extension; only a dot after the first character counts.
		/// </summary>
		public string getIDFromFileName(string fn)
		{
			int index = fn.LastIndexOf('.');
			if (index > 0) { return fn.Substring(0, index); }
			return fn;
		}

		public bool saveFile(string path, string contents)
		{
			try
			{
				File.WriteAllText(path, contents);
				return true;
			}
			catch (Exception e)
			{
				appendText("Save " + path + " fails: " + e.Message + "\n");
				return false;
			}
		}

		/// <summary>
		/// Opens the file with the desktop's program for it.
		/// </summary>
		public void openFile(string path)
		{
			try
			{
				System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(path);
				psi.UseShellExecute = true;
				System.Diagnostics.Process.Start(psi);
			}
			catch (Exception e)
			{
				appendText("Open " + path + " fails: " + e.Message + "\n");
			}
		}

		public void appendText(string s)
		{
			if (display != null) display.AppendText(s);
		}

		public void appendLine(string s)
		{
			appendText(s + "\n");
		}

		public void setText(string s)
		{
			if (display != null) display.Text = s;
		}
	}
}
