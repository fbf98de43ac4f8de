// Stand-in for a grid helper of the neural-net engine (a separate product, not rebuilt here): the
// bounding box of the object cells within the range of a peldador8429Seg.
using System;

namespace Peldador
{
	/// <summary>
	/// peldador5378 on the cell range and grid shape of the segment locator.
	/// </summary>
	public class peldador5378Seg : peldador5378
	{
		public peldador5378Seg(peldador8429Seg g)
		{
			gd = g;
		}
	}
}
