using System;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public class SignatureList
	{
		public void Reset() { throw new NotImplementedException(); }
		public abmBioLayerBioTemplate CurrentItem() { throw new NotImplementedException(); }
		public void Advance() { throw new NotImplementedException(); }
		public bool EndOfList() { throw new NotImplementedException(); }
		public int getN() { throw new NotImplementedException(); }
		public int getM() { throw new NotImplementedException(); }
	}
}
