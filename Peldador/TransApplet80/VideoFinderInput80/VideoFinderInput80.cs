using System;
using System.IO;
using System.Windows.Forms;
using Peldador.VideoFinder70;

namespace Peldador.TransApplet80.VideoFinderInput80
{
	/// <summary>
	/// Lists the video files of a folder, with the ID, name, path and segment of each. All arrays
	/// come from the last getDirList call and are index-aligned with its list.
	/// </summary>
	public class VideoFinderInput80
	{
		RichTextBox display;
		VideoFileFormats formats = new VideoFileFormats();
		string[] id;
		string[] name;
		string[] path;
		string[] x;
		string[] y;
		string[] w;
		string[] h;

		public VideoFinderInput80(RichTextBox display1)
		{
			display = display1;
		}

		/// <summary>
		/// The absolute paths of the accepted video files directly in the folder, in name order;
		/// null with a message when the folder is missing.
		/// </summary>
		public string[] getDirList(string dir)
		{
			if (!Directory.Exists(dir))
			{
				display.AppendText("Folder does not exist: " + dir + "\n");
				return null;
			}
			string[] files = Array.FindAll(Directory.GetFiles(Path.GetFullPath(dir)), formats.checkVideoFormats);
			Array.Sort(files, StringComparer.Ordinal);
			int n = files.Length;
			id = new string[n];
			name = new string[n];
			path = new string[n];
			x = new string[n];
			y = new string[n];
			w = new string[n];
			h = new string[n];
			for (int i = 0; i < n; i++)
			{
				id[i] = Path.GetFileNameWithoutExtension(files[i]);
				name[i] = Path.GetFileName(files[i]);
				path[i] = Path.GetDirectoryName(files[i]) + Path.DirectorySeparatorChar;
				x[i] = "0";
				y[i] = "0";
				w[i] = "0";
				h[i] = "0";
			}
			return files;
		}

		public string[] getID()
		{
			return id;
		}

		public string[] getName()
		{
			return name;
		}

		public string[] getPath()
		{
			return path;
		}

		public string[] getX()
		{
			return x;
		}

		public string[] getY()
		{
			return y;
		}

		public string[] getW()
		{
			return w;
		}

		public string[] getH()
		{
			return h;
		}
	}
}
