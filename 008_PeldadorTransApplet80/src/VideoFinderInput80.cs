using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.VideoFinderInput80
{
	public class VideoFinderInput80
	{
		public VideoFinderInput80(RichTextBox display1) { throw new NotImplementedException(); }
		public string[] getDirList(string dir) { throw new NotImplementedException(); }
		public string[] getID() { throw new NotImplementedException(); }
		public string[] getName() { throw new NotImplementedException(); }
		public string[] getPath() { throw new NotImplementedException(); }
		public string[] getX() { throw new NotImplementedException(); }
		public string[] getY() { throw new NotImplementedException(); }
		public string[] getW() { throw new NotImplementedException(); }
		public string[] getH() { throw new NotImplementedException(); }
	}
}
