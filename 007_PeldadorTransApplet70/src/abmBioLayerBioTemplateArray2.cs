using System;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public class abmBioLayerBioTemplateArray2
	{
		public int getNumberOfElement() { throw new NotImplementedException(); }
		public abmBioLayerBioTemplate getSignature(int i) { throw new NotImplementedException(); }
	}
}
