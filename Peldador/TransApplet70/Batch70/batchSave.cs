using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// For batch save usage.
	/// </summary>
	public class batchSave
	{
		RichTextBox display;

		public batchSave(RichTextBox display1)
		{
			display = display1;
		}
	}
}
