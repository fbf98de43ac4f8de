using System;
using System.Windows.Forms;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// State shared by the matching layer: the owner engine, its message window, the training that
	/// supplies radii and gap array, and the matching settings.
	/// </summary>
	public class MatchingEngineData
	{
		internal MatchingEngine engine;
		internal RichTextBox display;
		internal MessageWindow msg;
		
		/// <summary>
		/// Held by reference: training that happens after it is linked is what the next match uses.
		/// </summary>
		internal MatchingEngineTraining70.MatchingEngineTraining70 training;
		
		/// <summary>
		/// A score at or above the threshold is a match. The value is on the 0..100 scale of the
		/// relative score. With the untrained defaults, frames of one generated scene up to five
		/// seconds apart scored 75..100 and frames of unrelated scenes mostly 25..74; only scenes of
		/// alike grey patterns scored above.
		/// </summary>
		internal int threshold = 75;
		
		/// <summary>
		/// 1 scales scores to 0..100 (a signature against itself gives 100); 0 gives the raw sum.
		/// </summary>
		internal int useRelativeScore = 1;
		internal int neuralOutputType = 0;
		internal int sensitivity = 0;
		internal int blurring = 0;
		
		public MatchingEngineData(MatchingEngine engine1)
		{
			engine = engine1;
			display = engine.display;
			msg = new MessageWindow(display);
			// Untrained defaults, so a match works before any training is linked.
			training = new MatchingEngineTraining70.MatchingEngineTraining70(display);
		}
	}
}
