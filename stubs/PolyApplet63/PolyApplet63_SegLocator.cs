using System;
using System.Windows.Forms;

namespace Peldador.PolyApplet63
{
	public class PolyApplet63_SegLocator
	{
		public PolyApplet63Core abm;
		public PolyApplet63_SegLocator(RichTextBox display1) { throw new NotImplementedException(); }
		public void setTranslationType(int x) { throw new NotImplementedException(); }
		public void setScalingType(int x) { throw new NotImplementedException(); }
		public void setRotationType(int x) { throw new NotImplementedException(); }
		public void setBlurring(int x) { throw new NotImplementedException(); }
		public void setSensitivity(int x) { throw new NotImplementedException(); }
		public void setInternalThreshold(int x) { throw new NotImplementedException(); }
		public void setSegmentSize(int x) { throw new NotImplementedException(); }
		public void setImageType(int x) { throw new NotImplementedException(); }
		public void setSymDimension(int s, int e, int x, int y) { throw new NotImplementedException(); }
		public void setSymmetry(int x) { throw new NotImplementedException(); }
		public void deleteSymmetry() { throw new NotImplementedException(); }
		public void setLineBreaker(int a, int b, int c, int d) { throw new NotImplementedException(); }
	}
}
