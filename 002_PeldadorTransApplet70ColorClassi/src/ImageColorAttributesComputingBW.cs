using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	internal class ImageColorAttributesComputingBW
	{
		public ImageColorAttributesComputingBW(ImageColorAttributesComputing a1) { throw new NotImplementedException(); }
		internal int colorDeviationFromGray1() { throw new NotImplementedException(); }
	}
}
