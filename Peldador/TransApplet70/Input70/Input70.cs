using System;

namespace Peldador.TransApplet70.Input70
{
	/// <summary>
	/// Input object of the trans applet script.
	/// </summary>
	public class Input70
	{
		public Input70()
		{
		}
	}
}
