using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet80.VideoInput80;

namespace Peldador.VideoFinder70
{
	public partial class Form1 : Form
	{
		public GlobalConfig gc = new GlobalConfig();
		public string dataDir;
		public MainMenuToAPI mainMenuToAPI;
		public GUIRelated gui;
		public MyImageLibrary myLib;
		public VideoInput80 videoKey;
		public VideoInput80 videoSource;
		public VideoInput80 videoResults;
		public Helper70 h70b;

		public Form1()
		{
			throw new NotImplementedException();
		}

		public void appendText(string s) { throw new NotImplementedException(); }
		public void appendText2(string s) { throw new NotImplementedException(); }
		public void setText(string s) { throw new NotImplementedException(); }
		public void setStatus2(string s) { throw new NotImplementedException(); }
	}
}
