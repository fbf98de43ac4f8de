using System;

namespace Peldador.TransApplet70.ImageList70
{
	/// <summary>
	/// A cursor over a list of strings that wraps round at both ends: next after the last entry
	/// gives the first, previous before the first gives the last.
	/// </summary>
	public class ImageList70
	{
		string[] list = null;
		int cursor = 0;

		public ImageList70()
		{
		}

		/// <summary>
		/// Takes the list and puts the cursor on its first entry.
		/// </summary>
		public void setList(string[] a)
		{
			list = a;
			cursor = 0;
		}

		/// <summary>
		/// True once a list with at least one entry is set.
		/// </summary>
		public bool getStatus()
		{
			return list != null && list.Length > 0;
		}

		public string getFirst()
		{
			if (!getStatus()) return null;
			cursor = 0;
			return list[cursor];
		}

		public string getNext()
		{
			if (!getStatus()) return null;
			cursor = (cursor + 1) % list.Length;
			return list[cursor];
		}

		public string getPrevious()
		{
			if (!getStatus()) return null;
			cursor = (cursor + list.Length - 1) % list.Length;
			return list[cursor];
		}
	}
}
