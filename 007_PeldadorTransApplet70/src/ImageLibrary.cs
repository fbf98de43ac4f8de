using System;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.ImageLibrary70
{
	public class ImageLibrary
	{
		public ImageLibrary(RichTextBox display1) { throw new NotImplementedException(); }
		public bool load(string file) { throw new NotImplementedException(); }
		public bool loadLibraryList(string[] files) { throw new NotImplementedException(); }
		public bool backup(string file) { throw new NotImplementedException(); }
		public bool addSignature(ImageSignature sig) { throw new NotImplementedException(); }
		public bool clear() { throw new NotImplementedException(); }
		public bool print() { throw new NotImplementedException(); }
		public SignatureList getList() { throw new NotImplementedException(); }
		public abmBioLayerBioTemplateArray get1() { throw new NotImplementedException(); }
		public abmBioLayerBioTemplateArray2 get2() { throw new NotImplementedException(); }
		public int getPrimaryLibraryLimit() { throw new NotImplementedException(); }
		public int getSecondaryLibraryLimit() { throw new NotImplementedException(); }
	}
}
