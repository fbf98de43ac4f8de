using System;

namespace Peldador.TransApplet70.NeuralNet70
{
	class abmNeuralLayerAbmData
	{
		internal int iB_imageType;
		internal int iB_autoSegment;
		internal int x00, x11, y00, y11, xw, yh;
		public abmNeuralLayerAbmData() { }
	}
}
