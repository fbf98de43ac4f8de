using System;
using System.Windows.Forms;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.NeuralFilter70
{
	/// <summary>
	/// One-to-many matcher of the main window: a key signature against the library set with
	/// setLibrary, on the matching engine and its training. BioFilter's twin.
	/// </summary>
	public class NeuralFilter
	{
		internal RichTextBox display;
		internal MessageWindow msg;
		public ImageSignatureFilter70.ImageSignatureFilter signatureFilter;
		
		internal MatchingEngine70.MatchingEngine me;
		internal MatchingEngineTraining70.MatchingEngineTraining70 nfTraining;
		
		/// <summary>
		/// The engine is given the training object held here, so later training is what it uses.
		/// </summary>
		public NeuralFilter(ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, RichTextBox display1)
		{
			signatureFilter = signatureFilter1;
			display = display1;
			msg = new MessageWindow(display);
			me = new MatchingEngine70.MatchingEngine(display);
			nfTraining = new MatchingEngineTraining70.MatchingEngineTraining70(display);
			me.setTraining(nfTraining);
		}
		
		/// <summary>
		/// Points the matcher at lib itself (no copy); false on null.
		/// </summary>
		public bool setLibrary(ImageLibrary70.ImageLibrary lib)
		{
			return me.setLibrary(lib);
		}
		
		/// <summary>
		/// The library entries that match sig at or above the threshold. Never null: when the match
		/// fails the result is empty, so no earlier key's hits are handed back.
		/// </summary>
		public Results_1N.Results_1N findMatch1N(ImageSignature70.ImageSignature sig)
		{
			bool r = me.meObject.match_1ToN(sig);
			Results_1N.Results_1N res = me.meObject.getOutput();
			if (!r) res.clear();
			return res;
		}
		
		public int getNeuralFilterMode()
		{
			return nfTraining.getBioFilterMode();
		}
		
		public bool isTrained()
		{
			return nfTraining.isTrained();
		}
	}
}
