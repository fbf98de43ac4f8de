using System;
using System.Drawing;

namespace Peldador.TransApplet80.VideoInput80
{
	public class VideoInput80
	{
		public VideoInput80() { throw new NotImplementedException(); }
		public VideoInput80(string workName) { throw new NotImplementedException(); }
		public void setVideoFile(string path) { throw new NotImplementedException(); }
		public string getVideoFile() { throw new NotImplementedException(); }
		public bool getVideoFileStatus() { throw new NotImplementedException(); }
		public string getMessage() { throw new NotImplementedException(); }
		public float getNumberOfSeconds() { throw new NotImplementedException(); }
		public float getSeconds_Start() { throw new NotImplementedException(); }
		public void setSeconds_Start(float s) { throw new NotImplementedException(); }
		public float getSeconds_End() { throw new NotImplementedException(); }
		public void setSeconds_End(float s) { throw new NotImplementedException(); }
		public float getSeconds_Step() { throw new NotImplementedException(); }
		public void setSeconds_Step(float s) { throw new NotImplementedException(); }
		public string getVideoToImagesDir() { throw new NotImplementedException(); }
		public void setVideoToImagesDir(string d) { throw new NotImplementedException(); }
		public Bitmap getBitmap(float seconds) { throw new NotImplementedException(); }
	}
}
