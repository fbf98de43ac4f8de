using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
	public class MatchingEngineBF : MatchingEngine70.MatchingEngine
	{
		public MatchingEngineBF(RichTextBox display1) : base(display1) { throw new NotImplementedException(); }
		public bool setBFTraining(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 t) { throw new NotImplementedException(); }
		public Results_1N.Results_1N findMatch11_BF(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2) { throw new NotImplementedException(); }
		public Results_1N.Results_1N findMatch_BF(ImageSignature70.ImageSignature sig) { throw new NotImplementedException(); }
		public bool findMatchNM(string a1File, string a2File, string b1File) { throw new NotImplementedException(); }
	}
}
