using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet70.SignatureGenerator70
{
	public class SignatureGenerator
	{
		public SignatureGenerator(RichTextBox display1, ImagePacket70.ImagePacket70 pk, ImagePreProcessing70.ImagePreProcessing70 pp,
			ImageProcessing70.ImageProcessing70 ip, ReductionFilter70.ReductionFilter70 rd) { throw new NotImplementedException(); }
		public bool setSignatureFilter(int x) { throw new NotImplementedException(); }
		public int getSignatureFilter() { throw new NotImplementedException(); }
		public string[] getSignatureFilterNames() { throw new NotImplementedException(); }
		public int getSignatureFilterSize() { throw new NotImplementedException(); }
		public ImageSignature70.ImageSignature getSignature(Bitmap b) { throw new NotImplementedException(); }
		public void setIsWindowsVersion(bool b) { throw new NotImplementedException(); }
		public void setPrintConsoleMessage(bool b) { throw new NotImplementedException(); }
	}
}
