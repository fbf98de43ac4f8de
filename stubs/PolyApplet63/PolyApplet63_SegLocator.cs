// Stand-in for the neural-net engine (a separate product, not rebuilt here): the segment locator,
// the engine front the neural net layer uses. It stores the settings like PolyApplet63 and holds
// the same core.
using System;
using System.Windows.Forms;

namespace Peldador.PolyApplet63
{
	/// <summary>
	/// PolyApplet63 with a line breaker; it writes nothing to the display.
	/// </summary>
	public class PolyApplet63_SegLocator : PolyApplet63
	{
		public PolyApplet63_SegLocator(RichTextBox display1)
		{
		}

		public void setLineBreaker(int a, int b, int c, int d) { abm.setLineBreaker(a, b, c, d); }
	}
}
