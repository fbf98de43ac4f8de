using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngineTrainingBF70
{
	/// <summary>
	/// BioFilter's name for the matching engine's training.
	/// </summary>
	public class MatchingEngineTrainingBF70 : MatchingEngineTraining70.MatchingEngineTraining70
	{
		public MatchingEngineTrainingBF70(RichTextBox display1) : base(display1)
		{
		}
	}
}
