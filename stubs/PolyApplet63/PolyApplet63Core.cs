using System;

namespace Peldador.PolyApplet63
{
	public class PolyApplet63Core
	{
		public PolyApplet63GridData gd;
		public void setRepresentation(int r) { throw new NotImplementedException(); }
		public int getRepresentation() { throw new NotImplementedException(); }
		public void setLineBreaker(int a, int b, int c, int d) { throw new NotImplementedException(); }
		public void setSymDimension(int s, int e, int x, int y) { throw new NotImplementedException(); }
		public int train33(int key, char[] position, int sum) { throw new NotImplementedException(); }
		public int retrain33(int key, char[] position, int sum) { throw new NotImplementedException(); }
		public void setMinimumPixels() { throw new NotImplementedException(); }
		public void setMaximumPixels() { throw new NotImplementedException(); }
		public bool minRequirement(int sum) { throw new NotImplementedException(); }
		public bool maxRequirement(int sum) { throw new NotImplementedException(); }
		public void setTranSmallSegment(int x1, int y1, int x2, int y2, int a) { throw new NotImplementedException(); }
		public long retrieval42(int key, char[] position, int sum) { throw new NotImplementedException(); }
		public int getXSegStart() { throw new NotImplementedException(); }
		public int getYSegStart() { throw new NotImplementedException(); }
		public int getXSegLength() { throw new NotImplementedException(); }
		public int getYSegLength() { throw new NotImplementedException(); }
		public int getSegAngle() { throw new NotImplementedException(); }
	}
}
