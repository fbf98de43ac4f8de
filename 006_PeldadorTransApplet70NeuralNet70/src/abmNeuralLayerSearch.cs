using System;

namespace Peldador.TransApplet70.NeuralNet70
{
	class abmNeuralLayerSearch
	{
		public abmNeuralLayerSearch(NeuralNetLayer p1) { throw new NotImplementedException(); }
	}
}
