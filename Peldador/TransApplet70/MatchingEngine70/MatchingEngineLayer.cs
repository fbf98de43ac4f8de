using System;

namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// Holds the library searched by one-to-many matching and the scorer, and writes the engine's
	/// messages.
	/// </summary>
	public class MatchingEngineLayer : MatchingEngineLow
	{
		/// <summary>
		/// The very object given to setLibrary, so loads into it later are seen by the next match.
		/// </summary>
		internal ImageLibrary70.ImageLibrary imgLib;
		internal abmBioLayerNeuralScore abmbilnsc;
		
		public MatchingEngineLayer(MatchingEngine a1) : base(a1)
		{
			abmbilnsc = new abmBioLayerNeuralScore(this);
		}
		
		public int getUseRelativeScore()
		{
			return useRelativeScore;
		}
		
		public void appendText(string s)
		{
			msg.appendText(s);
		}
		
		public void setText(string s)
		{
			msg.setText(s);
		}
	}
}
