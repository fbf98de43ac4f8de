using System;

namespace Peldador.TransApplet70.ImageList70
{
	public class ImageList70
	{
		public ImageList70() { throw new NotImplementedException(); }
		public void setList(string[] list) { throw new NotImplementedException(); }
		public bool getStatus() { throw new NotImplementedException(); }
		public string getFirst() { throw new NotImplementedException(); }
		public string getNext() { throw new NotImplementedException(); }
		public string getPrevious() { throw new NotImplementedException(); }
	}
}
