using System;
using System.Text;

namespace Peldador.TransApplet70.ImageSignature70
{
	/// <summary>
	/// One image signature: where the image comes from (path, name, ID and region) and its attributes.
	/// Status 1 = good, -1 = failed, 0 = not computed yet.
	/// </summary>
	public class ImageSignature
	{
		string theID = "";
		string theName = "";
		string thePath = "";
		string theX = "0";
		string theY = "0";
		string theW = "0";
		string theH = "0";
		int[] attributes = new int[0];
		int status = 0;

		public ImageSignature()
		{
		}

		public void setID(string s) { theID = s; }
		public string getID() { return theID; }
		public void setImageName(string s) { theName = s; }
		public string getImageName() { return theName; }
		public void setImagePath(string s) { thePath = s; }
		public string getImagePath() { return thePath; }
		public void setImageX(string s) { theX = s; }
		public string getImageX() { return theX; }
		public void setImageY(string s) { theY = s; }
		public string getImageY() { return theY; }
		public void setImageW(string s) { theW = s; }
		public string getImageW() { return theW; }
		public void setImageH(string s) { theH = s; }
		public string getImageH() { return theH; }
		public void setStatus(int s) { status = s; }
		public int getStatus() { return status; }

		public void setSignature(int[] a)
		{
			attributes = (a == null) ? new int[0] : a;
		}

		public int[] getSignatureAttributes()
		{
			return attributes;
		}

		public int getSignatureAttributes(int i)
		{
			return attributes[i];
		}

		/// <summary>
		/// One library record: path, name, ID, x, y, w, h and the attributes, separated by tabs.
		/// </summary>
		public string toString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(thePath).Append('\t').Append(theName).Append('\t').Append(theID);
			sb.Append('\t').Append(theX).Append('\t').Append(theY).Append('\t').Append(theW).Append('\t').Append(theH);
			for (int i = 0; i < attributes.Length; i++)
				sb.Append('\t').Append(attributes[i]);
			return sb.ToString();
		}
	}
}
