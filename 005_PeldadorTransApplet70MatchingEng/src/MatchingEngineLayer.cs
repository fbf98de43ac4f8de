using System;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngineLayer : MatchingEngineLow
	{
		internal ImageLibrary70.ImageLibrary imgLib;
		internal abmBioLayerNeuralScore abmbilnsc;
		public MatchingEngineLayer(MatchingEngine a1) : base(a1) { throw new NotImplementedException(); }
		public int getUseRelativeScore() { throw new NotImplementedException(); }
		public void appendText(string s) { throw new NotImplementedException(); }
		public void setText(string s) { throw new NotImplementedException(); }
	}
}
