using System;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet70.TransAppletParameters70;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Parameter sets from data/batch.txt beside the program, one set a line as name=value pairs
	/// separated by tabs. open(i) selects line i, load() reads it into the parameters.
	/// </summary>
	public class Batch70
	{
		RichTextBox display;
		string selected = null;
		TransAppletParameters70.TransAppletParameters70 parameter = null;

		public Batch70(RichTextBox display1)
		{
			display = display1;
		}

		/// <summary>
		/// Selects parameter set i; false with a message when the file or the set is missing.
		/// </summary>
		public bool open(int i)
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "batch.txt");
			string[] sets;
			try
			{
				sets = File.ReadAllLines(file);
			}
			catch (Exception e)
			{
				appendText("Cannot read batch file " + file + ": " + e.Message + "\n");
				return false;
			}
			if (i < 0 || i >= sets.Length)
			{
				appendText("Batch set " + i + " not found; " + file + " holds " + sets.Length + " sets.\n");
				return false;
			}
			selected = sets[i];
			return true;
		}

		/// <summary>
		/// Reads the selected set into new parameters; false when no set is open or a pair is bad.
		/// </summary>
		public bool load()
		{
			if (selected == null)
			{
				appendText("No batch set open!\n");
				return false;
			}
			TransAppletParameters70.TransAppletParameters70 p = new TransAppletParameters70.TransAppletParameters70();
			foreach (string pair in selected.Split('\t'))
			{
				int k = pair.IndexOf('=');
				if (k <= 0 || !p.setParameter(pair.Substring(0, k).Trim(), pair.Substring(k + 1).Trim()))
				{
					appendText("Bad batch parameter: " + pair + "\n");
					return false;
				}
			}
			parameter = p;
			return true;
		}

		public TransAppletParameters70.TransAppletParameters70 getParameter()
		{
			return parameter;
		}

		void appendText(string s)
		{
			if (display != null) display.AppendText(s);
		}
	}
}
