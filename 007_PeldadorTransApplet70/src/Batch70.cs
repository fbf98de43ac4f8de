using System;
using System.Windows.Forms;
using Peldador.TransApplet70.TransAppletParameters70;

namespace Peldador.TransApplet70.Batch70
{
	public class Batch70
	{
		public Batch70(RichTextBox display1) { throw new NotImplementedException(); }
		public bool open(int i) { throw new NotImplementedException(); }
		public bool load() { throw new NotImplementedException(); }
		public TransAppletParameters70.TransAppletParameters70 getParameter() { throw new NotImplementedException(); }
	}
}
