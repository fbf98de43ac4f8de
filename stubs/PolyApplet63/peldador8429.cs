using System;
using System.Windows.Forms;

namespace Peldador
{
	public class peldador8429
	{
	}

	public class peldador8429Seg
	{
		public int bm_SymStart, bm_SymEnd, bm_SymxDim, bm_SymyDim;
		public peldador8429Seg(RichTextBox display1) { throw new NotImplementedException(); }
	}
}
