// Stand-in for a grid helper of the neural-net engine (a separate product, not rebuilt here): the
// cell range and grid shape the segment locator works on.
using System;
using System.Windows.Forms;

namespace Peldador
{
	/// <summary>
	/// peldador8429 built for the segment locator; it writes nothing to the display.
	/// </summary>
	public class peldador8429Seg : peldador8429
	{
		public peldador8429Seg(RichTextBox display1)
		{
		}
	}
}
