// Stand-in for a grid helper of the neural-net engine (a separate product, not rebuilt here): the
// bounding box of the object cells (>= '1') of a grid.
using System;

namespace Peldador
{
	/// <summary>
	/// Column and row bounds of the cells >= '1' within the range and shape of gd; 0 when none is.
	/// </summary>
	public class peldador5378
	{
		internal peldador8429 gd;

		public int xmin2D(char[] p) { return bound(p, true, false); }
		public int xmax2D(char[] p) { return bound(p, true, true); }
		public int ymin2D(char[] p) { return bound(p, false, false); }
		public int ymax2D(char[] p) { return bound(p, false, true); }

		private int bound(char[] p, bool column, bool max)
		{
			int r = -1;
			for (int i = gd.bm_SymStart; i <= gd.bm_SymEnd; i++)
			{
				if (p[i] < '1') continue;
				int v = column ? (i - gd.bm_SymStart) % gd.bm_SymxDim : (i - gd.bm_SymStart) / gd.bm_SymxDim;
				if (r < 0 || (max ? v > r : v < r)) r = v;
			}
			return r < 0 ? 0 : r;
		}
	}
}
