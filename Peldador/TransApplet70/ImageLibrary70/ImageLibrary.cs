using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// Signature library: the primary entries loaded from library files and the secondary entries
	/// added one signature at a time. The file holds the number of images on line 1, the signature
	/// length + 7 on line 2, then one record a line (path, name, ID, x, y, w, h, values; tabs),
	/// every line ending in CR LF.
	/// </summary>
	public class ImageLibrary
	{
		RichTextBox display;
		List<abmBioLayerBioTemplate> primary = new List<abmBioLayerBioTemplate>();
		List<abmBioLayerBioTemplate> secondary = new List<abmBioLayerBioTemplate>();
		// Signature length from line 2 of the last file loaded; written when the library is empty.
		int signatureLength = 0;

		public ImageLibrary(RichTextBox display1)
		{
			display = display1;
		}

		/// <summary>
		/// Replaces the contents with the records of the file. Records are read to the end of the
		/// file; line 1 is not trusted. False, with the contents unchanged, on a missing or bad file.
		/// </summary>
		public bool load(string file)
		{
			return loadLibraryList(new string[] { file });
		}

		/// <summary>
		/// Replaces the contents with the records of all the files.
		/// </summary>
		public bool loadLibraryList(string[] files)
		{
			if (files == null || files.Length == 0)
			{
				appendText("No library file given!\n");
				return false;
			}
			List<abmBioLayerBioTemplate> list = new List<abmBioLayerBioTemplate>();
			int m = 0;
			foreach (string file in files)
			{
				m = readFile(file, list);
				if (m < 0) return false;
			}
			primary = list;
			secondary = new List<abmBioLayerBioTemplate>();
			signatureLength = m;
			return true;
		}

		/// <summary>
		/// Adds the records of one file to the list; returns the signature length of its line 2, or
		/// -1 with a message when the file is missing or bad.
		/// </summary>
		int readFile(string file, List<abmBioLayerBioTemplate> list)
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(file);
			}
			catch (Exception e)
			{
				appendText("Cannot read library file " + file + ": " + e.Message + "\n");
				return -1;
			}
			int n;
			int size;
			if (lines.Length < 2 || !int.TryParse(lines[0].Trim(), out n) || !int.TryParse(lines[1].Trim(), out size)
				|| size < 7)
			{
				appendText("Not a library file: " + file + "\n");
				return -1;
			}
			for (int i = 2; i < lines.Length; i++)
			{
				if (lines[i].Length == 0) continue;
				abmBioLayerBioTemplate t = parseRecord(lines[i]);
				if (t == null)
				{
					appendText("Bad record at line " + (i + 1) + " of " + file + "\n");
					return -1;
				}
				list.Add(t);
			}
			return size - 7;
		}

		abmBioLayerBioTemplate parseRecord(string line)
		{
			string[] fields = line.Split('\t');
			if (fields.Length < 7) return null;
			int[] a = new int[fields.Length - 7];
			for (int k = 0; k < a.Length; k++)
			{
				if (!int.TryParse(fields[k + 7], out a[k])) return null;
			}
			abmBioLayerBioTemplate t = new abmBioLayerBioTemplate(a.Length);
			t.set(a);
			t.setDir(fields[0]);
			t.setFileName(fields[1]);
			t.setID(fields[2]);
			t.setImageX(fields[3]);
			t.setImageY(fields[4]);
			t.setImageW(fields[5]);
			t.setImageH(fields[6]);
			return t;
		}

		/// <summary>
		/// Writes every entry held, loaded and added, in the library file format. False on a write
		/// error.
		/// </summary>
		public bool backup(string file)
		{
			List<abmBioLayerBioTemplate> all = getAll();
			int m = (all.Count > 0) ? all[0].getM() : signatureLength;
			StringBuilder sb = new StringBuilder();
			sb.Append(all.Count).Append("\r\n").Append(m + 7).Append("\r\n");
			foreach (abmBioLayerBioTemplate t in all)
			{
				sb.Append(toRecord(t)).Append("\r\n");
			}
			try
			{
				File.WriteAllText(file, sb.ToString());
			}
			catch (Exception e)
			{
				appendText("Cannot write library file " + file + ": " + e.Message + "\n");
				return false;
			}
			return true;
		}

		string toRecord(abmBioLayerBioTemplate t)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(t.getDir()).Append('\t').Append(t.getFileName()).Append('\t').Append(t.getID());
			sb.Append('\t').Append(t.getImageX()).Append('\t').Append(t.getImageY());
			sb.Append('\t').Append(t.getImageW()).Append('\t').Append(t.getImageH());
			int[] a = t.getData();
			for (int k = 0; k < a.Length; k++)
				sb.Append('\t').Append(a[k]);
			return sb.ToString();
		}

		/// <summary>
		/// Adds a copy of a usable signature (status above 0) as a secondary entry.
		/// </summary>
		public bool addSignature(ImageSignature sig)
		{
			if (sig == null || sig.getStatus() <= 0)
			{
				appendText("Only a computed signature can be added!\n");
				return false;
			}
			abmBioLayerBioTemplate t = new abmBioLayerBioTemplate(0);
			t.set(sig.getSignatureAttributes());
			t.setDir(sig.getImagePath());
			t.setFileName(sig.getImageName());
			t.setID(sig.getID());
			t.setImageX(sig.getImageX());
			t.setImageY(sig.getImageY());
			t.setImageW(sig.getImageW());
			t.setImageH(sig.getImageH());
			secondary.Add(t);
			return true;
		}

		/// <summary>
		/// Empties the library; the signature length of the last file loaded is kept.
		/// </summary>
		public bool clear()
		{
			primary = new List<abmBioLayerBioTemplate>();
			secondary = new List<abmBioLayerBioTemplate>();
			return true;
		}

		public bool print()
		{
			List<abmBioLayerBioTemplate> all = getAll();
			StringBuilder sb = new StringBuilder();
			sb.Append("Library: " + all.Count + " signatures (" + primary.Count + " loaded, " + secondary.Count + " added)\n");
			foreach (abmBioLayerBioTemplate t in all)
			{
				sb.Append(toRecord(t)).Append('\n');
			}
			appendText(sb.ToString());
			return true;
		}

		/// <summary>
		/// A list over all entries, loaded then added, with its own cursor.
		/// </summary>
		public SignatureList getList()
		{
			return new SignatureList(getAll());
		}

		public abmBioLayerBioTemplateArray get1()
		{
			return new abmBioLayerBioTemplateArray(primary);
		}

		public abmBioLayerBioTemplateArray2 get2()
		{
			return new abmBioLayerBioTemplateArray2(secondary);
		}

		public int getPrimaryLibraryLimit() { return primary.Count; }
		public int getSecondaryLibraryLimit() { return secondary.Count; }

		List<abmBioLayerBioTemplate> getAll()
		{
			List<abmBioLayerBioTemplate> all = new List<abmBioLayerBioTemplate>(primary);
			all.AddRange(secondary);
			return all;
		}

		void appendText(string s)
		{
			if (display != null) display.AppendText(s);
		}
	}
}
