using System;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class abmBioLayerNeuralFile
	{
		public bool open(string path) { throw new NotImplementedException(); }
		public bool print(string s) { throw new NotImplementedException(); }
		public bool outputClose() { throw new NotImplementedException(); }
	}
}
