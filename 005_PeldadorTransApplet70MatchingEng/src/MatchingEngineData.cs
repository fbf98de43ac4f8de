using System;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngineData
	{
		public MatchingEngineData(MatchingEngine a1) { throw new NotImplementedException(); }
	}
}
