// Stand-in for the neural-net engine (a separate product, not rebuilt here): the grid size of the
// engine core, 100 x 100 cells.
using System;

namespace Peldador.PolyApplet63
{
	/// <summary>
	/// The width and height of the grid the engine is taught and queried on.
	/// </summary>
	public class PolyApplet63GridData
	{
		public int neuralW = 100;
		public int neuralH = 100;
	}
}
