using System;
using Peldador.TransApplet70.Helper70;

namespace Peldador.VideoFinder70
{
	public class VideoMatchingResults_1N
	{
		public VideoMatchingResults_1N(int n, Helper70 h) { throw new NotImplementedException(); }
		public bool insertElement(TheElement obj) { throw new NotImplementedException(); }
		public int getN() { throw new NotImplementedException(); }
		public TheElement getElement(int i) { throw new NotImplementedException(); }
		public string toString() { throw new NotImplementedException(); }
	}
}
