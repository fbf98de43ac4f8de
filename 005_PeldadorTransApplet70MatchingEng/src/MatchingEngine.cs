using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngine
	{
		internal MatchingEngineLayer meLayer;
		public MatchingEngine(RichTextBox display1) { throw new NotImplementedException(); }
		public bool setLibrary(ImageLibrary70.ImageLibrary lib) { throw new NotImplementedException(); }
		public void setTraining(MatchingEngineTraining70.MatchingEngineTraining70 t) { throw new NotImplementedException(); }
		public int getThreshold() { throw new NotImplementedException(); }
		public void setThreshold(int x) { throw new NotImplementedException(); }
		public int getUseRelativeScore() { throw new NotImplementedException(); }
		public void setUseRelativeScore(int x) { throw new NotImplementedException(); }
		public int getNeuralOutputType() { throw new NotImplementedException(); }
		public void setNeuralOutputType(int x) { throw new NotImplementedException(); }
		public int getSensitivity() { throw new NotImplementedException(); }
		public void setSensitivity(int x) { throw new NotImplementedException(); }
		public int getBlurring() { throw new NotImplementedException(); }
		public void setBlurring(int x) { throw new NotImplementedException(); }
	}
}
