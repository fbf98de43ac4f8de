using System;

namespace Peldador.PolyApplet63
{
	public class PolyApplet63
	{
		public const int SymxyTranslation2D = 1;
		public const int SymxyScaling2D = 2;
		public const int SymzRotate2D = 3;
		public const int SymzRotatexyScaling2D = 4;
		public PolyApplet63Core abm;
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
	}
}
