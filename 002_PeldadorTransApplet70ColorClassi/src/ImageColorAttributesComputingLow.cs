using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	internal class ImageColorAttributesComputingLow
	{
		public ImageColorAttributesComputingLow() { throw new NotImplementedException(); }
	}
}
