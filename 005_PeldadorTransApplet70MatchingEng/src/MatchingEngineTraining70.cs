using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	public class MatchingEngineTraining70
	{
		public MatchingEngineTraining70(RichTextBox display1) { throw new NotImplementedException(); }
		public bool train(string a1_txt, string match_txt) { throw new NotImplementedException(); }
		public int getBioFilter() { throw new NotImplementedException(); }
		public void setBioFilter(int x) { throw new NotImplementedException(); }
		public int getBioFilterMode() { throw new NotImplementedException(); }
		public void setBioFilterMode(int x) { throw new NotImplementedException(); }
		public int getBioFilterFaultScale() { throw new NotImplementedException(); }
		public void setBioFilterFaultScale(int x) { throw new NotImplementedException(); }
		public bool isTrained() { throw new NotImplementedException(); }
		public bool setIsTrained(bool b) { throw new NotImplementedException(); }
		public bool setParameterM(int M) { throw new NotImplementedException(); }
		public bool setParameterRadius(int[] bound) { throw new NotImplementedException(); }
		public bool setParameterRelativeRadius(int[] bound_percent) { throw new NotImplementedException(); }
		public bool setParameterType(int[] bound_type) { throw new NotImplementedException(); }
	}
}
