using System;
using System.Collections.Generic;

namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// The entries a library has loaded from files.
	/// </summary>
	public class abmBioLayerBioTemplateArray
	{
		abmBioLayerBioTemplate[] items;

		internal abmBioLayerBioTemplateArray(List<abmBioLayerBioTemplate> list)
		{
			items = list.ToArray();
		}

		public int getN() { return items.Length; }
		public abmBioLayerBioTemplate get(int i) { return items[i]; }
	}
}
