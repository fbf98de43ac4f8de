using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	internal class ImageColorAttributesComputing2C : ImageColorAttributesComputing2CData
	{
		public ImageColorAttributesComputing2C(ImageColorAttributesComputing a1) : base(a1) { throw new NotImplementedException(); }
		internal void fillGreyArray() { throw new NotImplementedException(); }
		internal void colorDistance() { throw new NotImplementedException(); }
		internal void colorPopulation() { throw new NotImplementedException(); }
		internal void colorAverage() { throw new NotImplementedException(); }
		internal void fill2CArray() { throw new NotImplementedException(); }
		internal void twoColorAverage() { throw new NotImplementedException(); }
		internal void twoColorPopulation() { throw new NotImplementedException(); }
	}
}
