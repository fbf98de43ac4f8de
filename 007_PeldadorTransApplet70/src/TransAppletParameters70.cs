using System;

namespace Peldador.TransApplet70.TransAppletParameters70
{
	public class TransAppletParameters70
	{
		public TransAppletParameters70() { throw new NotImplementedException(); }
		public string toString() { throw new NotImplementedException(); }
	}
}
