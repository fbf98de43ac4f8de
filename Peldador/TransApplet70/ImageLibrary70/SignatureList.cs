using System;
using System.Collections.Generic;

namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// A cursor over the entries of a library: CurrentItem reads the entry at the cursor without
	/// moving it, Advance moves on, EndOfList is true past the last entry.
	/// </summary>
	public class SignatureList
	{
		abmBioLayerBioTemplate[] items;
		int cursor = 0;

		internal SignatureList(List<abmBioLayerBioTemplate> list)
		{
			items = list.ToArray();
		}

		public void Reset() { cursor = 0; }

		/// <summary>
		/// The entry at the cursor; null past the end.
		/// </summary>
		public abmBioLayerBioTemplate CurrentItem()
		{
			if (cursor >= items.Length) return null;
			return items[cursor];
		}

		public void Advance() { cursor++; }
		public bool EndOfList() { return cursor >= items.Length; }
		public int getN() { return items.Length; }

		/// <summary>
		/// The template length of the entries; 0 for an empty list.
		/// </summary>
		public int getM()
		{
			if (items.Length == 0) return 0;
			return items[0].getM();
		}
	}
}
