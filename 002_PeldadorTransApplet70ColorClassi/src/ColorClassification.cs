using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.ColorClassification70
{
	public class ColorClassification
	{
		public ColorClassification(RichTextBox display1) { throw new NotImplementedException(); }
		public void appendText(string s) { throw new NotImplementedException(); }
	}
}
