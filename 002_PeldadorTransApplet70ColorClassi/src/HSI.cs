using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	internal class HSI
	{
		public HSI() { throw new NotImplementedException(); }
	}
}
