using System;

namespace Peldador.TransApplet70.ImageLibrary70
{
	/// <summary>
	/// One library entry: the signature values and where the image comes from (the folder with its
	/// trailing separator, the file name, the ID and the region, all as strings).
	/// </summary>
	public class abmBioLayerBioTemplate
	{
		int[] data;
		string theDir = "";
		string theFileName = "";
		string theID = "";
		string theX = "0";
		string theY = "0";
		string theW = "0";
		string theH = "0";

		public abmBioLayerBioTemplate(int length)
		{
			data = new int[length];
		}

		/// <summary>
		/// Keeps a copy of the values; the template length becomes their number.
		/// </summary>
		public void set(int[] a)
		{
			data = (int[])a.Clone();
		}

		public int[] getData() { return data; }
		public int getM() { return data.Length; }
		public int get(int k) { return data[k]; }

		public void setDir(string s) { theDir = s; }
		public string getDir() { return theDir; }
		public void setFileName(string s) { theFileName = s; }
		public string getFileName() { return theFileName; }
		public void setID(string s) { theID = s; }
		public string getID() { return theID; }
		public void setImageX(string s) { theX = s; }
		public string getImageX() { return theX; }
		public void setImageY(string s) { theY = s; }
		public string getImageY() { return theY; }
		public void setImageW(string s) { theW = s; }
		public string getImageW() { return theW; }
		public void setImageH(string s) { theH = s; }
		public string getImageH() { return theH; }
	}
}
