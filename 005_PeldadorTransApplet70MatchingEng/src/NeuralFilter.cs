using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.NeuralFilter70
{
	public class NeuralFilter
	{
		public NeuralFilter(ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, RichTextBox display1) { throw new NotImplementedException(); }
		public bool setLibrary(ImageLibrary70.ImageLibrary lib) { throw new NotImplementedException(); }
		public Results_1N.Results_1N findMatch1N(ImageSignature70.ImageSignature sig) { throw new NotImplementedException(); }
		public int getNeuralFilterMode() { throw new NotImplementedException(); }
		public bool isTrained() { throw new NotImplementedException(); }
	}
}
