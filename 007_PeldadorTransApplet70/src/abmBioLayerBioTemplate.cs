using System;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public class abmBioLayerBioTemplate
	{
		public abmBioLayerBioTemplate(int length) { throw new NotImplementedException(); }
		public void set(int[] a) { throw new NotImplementedException(); }
		public int[] getData() { throw new NotImplementedException(); }
		public int getM() { throw new NotImplementedException(); }
		public int get(int k) { throw new NotImplementedException(); }
		public void setDir(string s) { throw new NotImplementedException(); }
		public string getDir() { throw new NotImplementedException(); }
		public void setFileName(string s) { throw new NotImplementedException(); }
		public string getFileName() { throw new NotImplementedException(); }
		public void setID(string s) { throw new NotImplementedException(); }
		public string getID() { throw new NotImplementedException(); }
		public void setImageX(string s) { throw new NotImplementedException(); }
		public string getImageX() { throw new NotImplementedException(); }
		public void setImageY(string s) { throw new NotImplementedException(); }
		public string getImageY() { throw new NotImplementedException(); }
		public void setImageW(string s) { throw new NotImplementedException(); }
		public string getImageW() { throw new NotImplementedException(); }
		public void setImageH(string s) { throw new NotImplementedException(); }
		public string getImageH() { throw new NotImplementedException(); }
	}
}
