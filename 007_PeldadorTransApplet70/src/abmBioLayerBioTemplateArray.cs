using System;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public class abmBioLayerBioTemplateArray
	{
		public int getN() { throw new NotImplementedException(); }
		public abmBioLayerBioTemplate get(int i) { throw new NotImplementedException(); }
	}
}
