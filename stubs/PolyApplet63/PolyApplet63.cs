// Stand-in for the neural-net engine (a separate product, not rebuilt here): the engine's settings
// front. It stores the settings and holds the core that is taught and searched.
using System;

namespace Peldador.PolyApplet63
{
	/// <summary>
	/// The symmetry constants, the setters (stored only) and the core abm.
	/// </summary>
	public class PolyApplet63
	{
		public const int SymxyTranslation2D = 1;
		public const int SymxyScaling2D = 2;
		public const int SymzRotate2D = 3;
		public const int SymzRotatexyScaling2D = 4;
		public PolyApplet63Core abm = new PolyApplet63Core();

		int translationType, scalingType, rotationType, blurring, sensitivity, internalThreshold, segmentSize, imageType;
		/// <summary>
		/// One of the Sym* constants, or 0 once the symmetry is deleted.
		/// </summary>
		int symmetry;

		public void setTranslationType(int x) { translationType = x; }
		public void setScalingType(int x) { scalingType = x; }
		public void setRotationType(int x) { rotationType = x; }
		public void setBlurring(int x) { blurring = x; }
		public void setSensitivity(int x) { sensitivity = x; }
		public void setInternalThreshold(int x) { internalThreshold = x; }
		public void setSegmentSize(int x) { segmentSize = x; }
		public void setImageType(int x) { imageType = x; }
		public void setSymDimension(int s, int e, int x, int y) { abm.setSymDimension(s, e, x, y); }
		public void setSymmetry(int x) { symmetry = x; }
		public void deleteSymmetry() { symmetry = 0; }
	}
}
