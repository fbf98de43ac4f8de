// Stand-in for the core of the neural-net engine (a separate product, not rebuilt here). It keeps
// the grids it is taught (the object cells, >= '1'), lets a query through when its object-cell
// count lies within half the smallest and twice the largest taught count, and scores a query by
// the overlap of a taught pattern with the query's cells at the best shift (translation only).
using System;
using System.Collections.Generic;

namespace Peldador.PolyApplet63
{
	/// <summary>
	/// The engine core: grid size, taught patterns, count limits and the place of the last match.
	/// </summary>
	public class PolyApplet63Core
	{
		public PolyApplet63GridData gd = new PolyApplet63GridData();

		int representation;
		int[] lineBreaker = new int[4];
		int symStart, symEnd, symxDim, symyDim;
		int tranX1, tranY1, tranX2, tranY2, tranA;

		/// <summary>
		/// The object-cell indices of each taught grid and the count the caller gave with it.
		/// </summary>
		List<int[]> patterns = new List<int[]>();
		List<int> sums = new List<int>();
		int minimumPixels, maximumPixels;

		int xSegStart, ySegStart, xSegLength, ySegLength, segAngle;

		/// <summary>
		/// Stored only: the grid stays Cartesian at the size of gd.
		/// </summary>
		public void setRepresentation(int r) { representation = r; }
		public int getRepresentation() { return representation; }
		public void setLineBreaker(int a, int b, int c, int d) { lineBreaker = new int[] { a, b, c, d }; }
		public void setSymDimension(int s, int e, int x, int y) { symStart = s; symEnd = e; symxDim = x; symyDim = y; }

		/// <summary>
		/// Forgets what was taught, then keeps this grid. The key is the caller's and is not used.
		/// </summary>
		public int train33(int key, char[] position, int sum)
		{
			patterns.Clear();
			sums.Clear();
			return retrain33(key, position, sum);
		}

		/// <summary>
		/// Keeps one more taught grid. The key is the caller's and is not used.
		/// </summary>
		public int retrain33(int key, char[] position, int sum)
		{
			List<int> cells = new List<int>();
			for (int i = 0; i < gd.neuralW * gd.neuralH; i++)
			{
				if (position[i] >= '1') cells.Add(i);
			}
			patterns.Add(cells.ToArray());
			sums.Add(sum);
			return patterns.Count;
		}

		public void setMinimumPixels()
		{
			minimumPixels = int.MaxValue;
			foreach (int s in sums) minimumPixels = Math.Min(minimumPixels, s / 2);
		}

		public void setMaximumPixels()
		{
			maximumPixels = 0;
			foreach (int s in sums) maximumPixels = Math.Max(maximumPixels, s * 2);
		}

		public bool minRequirement(int sum) { return sum >= minimumPixels; }
		public bool maxRequirement(int sum) { return sum <= maximumPixels; }

		public void setTranSmallSegment(int x1, int y1, int x2, int y2, int a)
		{
			tranX1 = x1; tranY1 = y1; tranX2 = x2; tranY2 = y2; tranA = a;
		}

		/// <summary>
		/// Moves each taught pattern over the query grid (its bounding box kept inside the grid) and
		/// scores each place as 1000 * common cells / (pattern cells + query cells in the moved box -
		/// common cells). Returns the best score, 0 for none, and keeps the best place. The key is
		/// the caller's and is not used.
		/// </summary>
		public long retrieval42(int key, char[] position, int sum)
		{
			int w = gd.neuralW;
			int h = gd.neuralH;
			// count[y*(w+1)+x]: query cells above row y and left of column x
			int[] count = new int[(w + 1) * (h + 1)];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					count[(y + 1) * (w + 1) + x + 1] = count[y * (w + 1) + x + 1] + count[(y + 1) * (w + 1) + x]
						- count[y * (w + 1) + x] + (position[y * w + x] >= '1' ? 1 : 0);
				}
			}
			long best = 0;
			foreach (int[] cells in patterns)
			{
				if (cells.Length == 0) continue;
				int x1 = w, y1 = h, x2 = 0, y2 = 0;
				foreach (int c in cells)
				{
					x1 = Math.Min(x1, c % w); x2 = Math.Max(x2, c % w);
					y1 = Math.Min(y1, c / w); y2 = Math.Max(y2, c / w);
				}
				for (int dy = -y1; dy <= h - 1 - y2; dy++)
				{
					for (int dx = -x1; dx <= w - 1 - x2; dx++)
					{
						int common = 0;
						foreach (int c in cells)
						{
							if (position[c + dy * w + dx] >= '1') common++;
						}
						int inBox = count[(y2 + dy + 1) * (w + 1) + x2 + dx + 1] - count[(y1 + dy) * (w + 1) + x2 + dx + 1]
							- count[(y2 + dy + 1) * (w + 1) + x1 + dx] + count[(y1 + dy) * (w + 1) + x1 + dx];
						long score = 1000L * common / (cells.Length + inBox - common);
						if (score > best)
						{
							best = score;
							xSegStart = x1 + dx;
							ySegStart = y1 + dy;
							xSegLength = x2 - x1 + 1;
							ySegLength = y2 - y1 + 1;
							segAngle = 0;
						}
					}
				}
			}
			return best;
		}

		public int getXSegStart() { return xSegStart; }
		public int getYSegStart() { return ySegStart; }
		public int getXSegLength() { return xSegLength; }
		public int getYSegLength() { return ySegLength; }
		public int getSegAngle() { return segAngle; }
	}
}
