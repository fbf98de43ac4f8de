using System;
using System.Collections.Generic;

namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// The entries added to a library one signature at a time.
	/// </summary>
	public class abmBioLayerBioTemplateArray2
	{
		abmBioLayerBioTemplate[] items;

		internal abmBioLayerBioTemplateArray2(List<abmBioLayerBioTemplate> list)
		{
			items = list.ToArray();
		}

		public int getNumberOfElement() { return items.Length; }
		public abmBioLayerBioTemplate getSignature(int i) { return items[i]; }
	}
}
