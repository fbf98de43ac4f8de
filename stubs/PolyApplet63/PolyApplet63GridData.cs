using System;

namespace Peldador.PolyApplet63
{
	public class PolyApplet63GridData
	{
		public int neuralW = 100;
		public int neuralH = 100;
	}
}
