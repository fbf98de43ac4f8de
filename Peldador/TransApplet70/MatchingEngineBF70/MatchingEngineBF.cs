using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
	/// <summary>
	/// BioFilter's name for the matching engine: adds the training link and the find calls BioFilter
	/// makes.
	/// </summary>
	public class MatchingEngineBF : MatchingEngine70.MatchingEngine
	{
		public MatchingEngineBF(RichTextBox display1) : base(display1)
		{
		}
		
		/// <summary>
		/// Links the training by reference; false on null.
		/// </summary>
		public bool setBFTraining(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 t)
		{
			if (t == null) return false;
			setTraining(t);
			return true;
		}
		
		/// <summary>
		/// One record for sig2 with its score (0 below the threshold), or none when the pair is
		/// refused.
		/// </summary>
		public Results_1N.Results_1N findMatch11_BF(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2)
		{
			return meObject.match_1To1(sig1, sig2);
		}
		
		/// <summary>
		/// sig against the library set with setLibrary; empty when the match fails.
		/// </summary>
		public Results_1N.Results_1N findMatch_BF(ImageSignature70.ImageSignature sig)
		{
			bool r = meObject.match_1ToN(sig);
			Results_1N.Results_1N res = meObject.getOutput();
			if (!r) res.clear();
			return res;
		}
		
		/// <summary>
		/// Every entry of a1File against every entry of a2File, into b1File and its .htm and .html
		/// twins. Each file gets its own library, so the same file passed twice shares nothing.
		/// </summary>
		public bool findMatchNM(string a1File, string a2File, string b1File)
		{
			ImageLibrary70.ImageLibrary lib1 = new ImageLibrary70.ImageLibrary(display);
			if (!lib1.load(a1File)) { meLayer.appendText("Library not loaded: " + a1File + "\n"); return false; }
			ImageLibrary70.ImageLibrary lib2 = new ImageLibrary70.ImageLibrary(display);
			if (!lib2.load(a2File)) { meLayer.appendText("Library not loaded: " + a2File + "\n"); return false; }
			return meObject.match_NToM(lib1, lib2, b1File);
		}
	}
}
