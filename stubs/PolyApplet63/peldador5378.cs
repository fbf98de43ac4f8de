using System;

namespace Peldador
{
	public class peldador5378
	{
		public int xmin2D(char[] p) { throw new NotImplementedException(); }
		public int xmax2D(char[] p) { throw new NotImplementedException(); }
		public int ymin2D(char[] p) { throw new NotImplementedException(); }
		public int ymax2D(char[] p) { throw new NotImplementedException(); }
	}

	public class peldador5378Seg
	{
		public peldador5378Seg(peldador8429Seg g) { throw new NotImplementedException(); }
		public int xmin2D(char[] p) { throw new NotImplementedException(); }
		public int xmax2D(char[] p) { throw new NotImplementedException(); }
		public int ymin2D(char[] p) { throw new NotImplementedException(); }
		public int ymax2D(char[] p) { throw new NotImplementedException(); }
	}
}
