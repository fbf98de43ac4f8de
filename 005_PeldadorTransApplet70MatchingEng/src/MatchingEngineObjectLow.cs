using System;
using System.Text;
using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngineObjectLow
	{
		internal MatchingEngine abmbiln;
		internal bool isVersion2007;
		internal bool canPrint;
		internal Results_1N.Results_1N out63;
		internal int[] bound;
		internal int[] bound_type;
		internal MatchingEngineTraining70.abmBioLayerNeuralGapArray abmtga;
		internal StringBuilder sb;
		internal abmBioLayerNeuralFile abmf, abmf1, abmf2;
		public MatchingEngineObjectLow(MatchingEngine abmbiln1) { throw new NotImplementedException(); }
		internal void appendText(string s) { throw new NotImplementedException(); }
		internal void setText(string s) { throw new NotImplementedException(); }
		internal bool testTemplateVsLib(abmBioLayerBioTemplate t1, abmBioLayerBioTemplate t2) { throw new NotImplementedException(); }
		internal bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2) { throw new NotImplementedException(); }
		internal long compareRecord_Diagnosis(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2, int iLevel) { throw new NotImplementedException(); }
		internal bool Compare_doubleLoop(ImageLibrary a1, ImageLibrary a2) { throw new NotImplementedException(); }
		internal bool Compare_doubleLoop_2007(ImageLibrary a1, ImageLibrary a2) { throw new NotImplementedException(); }
	}
}
