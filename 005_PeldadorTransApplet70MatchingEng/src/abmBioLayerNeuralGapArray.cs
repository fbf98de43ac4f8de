using System;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	public class abmBioLayerNeuralGapArray
	{
		public int getYMax(int k, int a) { throw new NotImplementedException(); }
	}
}
