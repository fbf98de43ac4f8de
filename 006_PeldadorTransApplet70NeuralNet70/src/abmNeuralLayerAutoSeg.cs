using System;

namespace Peldador.TransApplet70.NeuralNet70
{
	class abmNeuralLayerAutoSeg
	{
		public abmNeuralLayerAutoSeg() { }
		internal void setScale(int s) { throw new NotImplementedException(); }
		internal bool autoSegment(int[] normX, int[] normY, int normW, int normH, int normS) { throw new NotImplementedException(); }
		internal int getX1() { throw new NotImplementedException(); }
		internal int getX2() { throw new NotImplementedException(); }
		internal int getY1() { throw new NotImplementedException(); }
		internal int getY2() { throw new NotImplementedException(); }
	}
}
