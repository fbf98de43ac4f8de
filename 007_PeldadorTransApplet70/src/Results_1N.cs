using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Results_1N
{
	public class Results_1N
	{
		public Results_1N() { throw new NotImplementedException(); }
		public Results_1N(RichTextBox display1) { throw new NotImplementedException(); }
		public void addImageID(string s) { throw new NotImplementedException(); }
		public void addImageName(string s) { throw new NotImplementedException(); }
		public void addImagePath(string s) { throw new NotImplementedException(); }
		public void addScore(string s) { throw new NotImplementedException(); }
		public void addX(string s) { throw new NotImplementedException(); }
		public void addY(string s) { throw new NotImplementedException(); }
		public void addW(string s) { throw new NotImplementedException(); }
		public void addH(string s) { throw new NotImplementedException(); }
		public void addS(string s) { throw new NotImplementedException(); }
		public string[] getImageID() { throw new NotImplementedException(); }
		public string[] getImageName() { throw new NotImplementedException(); }
		public string[] getImagePath() { throw new NotImplementedException(); }
		public string[] getScore() { throw new NotImplementedException(); }
		public string[] getX() { throw new NotImplementedException(); }
		public string[] getY() { throw new NotImplementedException(); }
		public string[] getW() { throw new NotImplementedException(); }
		public string[] getH() { throw new NotImplementedException(); }
		public string getImageID(int i) { throw new NotImplementedException(); }
		public string getImageName(int i) { throw new NotImplementedException(); }
		public string getImagePath(int i) { throw new NotImplementedException(); }
		public string getScore(int i) { throw new NotImplementedException(); }
		public string getX(int i) { throw new NotImplementedException(); }
		public string getY(int i) { throw new NotImplementedException(); }
		public string getW(int i) { throw new NotImplementedException(); }
		public string getH(int i) { throw new NotImplementedException(); }
		public string getS(int i) { throw new NotImplementedException(); }
		public int getN() { throw new NotImplementedException(); }
		public int getNumberOfMatches() { throw new NotImplementedException(); }
		public bool getStatus() { throw new NotImplementedException(); }
		public void clear() { throw new NotImplementedException(); }
		public Results_1N sort() { throw new NotImplementedException(); }
		public string toString() { throw new NotImplementedException(); }
		public string toStringTextFile() { throw new NotImplementedException(); }
		public string toStringHtmlFile1(string key) { throw new NotImplementedException(); }
		public string toStringHtmlFile2(string key) { throw new NotImplementedException(); }
	}
}
