/*
 * Adds no members and passes the engine straight to the MatchingEngineData base constructor.
 */
namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngineLow : MatchingEngineData
	{
		public MatchingEngineLow(MatchingEngine abmbln1)
		:  base ( abmbln1)
		{
		}
		
	}
}
