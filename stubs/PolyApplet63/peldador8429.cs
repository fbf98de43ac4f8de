// Stand-in for a grid helper of the neural-net engine (a separate product, not rebuilt here): it
// holds the range of grid cells and the grid's shape.
using System;

namespace Peldador
{
	/// <summary>
	/// Cells bm_SymStart..bm_SymEnd of a row-major grid bm_SymxDim wide and bm_SymyDim high.
	/// </summary>
	public class peldador8429
	{
		public int bm_SymStart, bm_SymEnd, bm_SymxDim, bm_SymyDim;
	}
}
