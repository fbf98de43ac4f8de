using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.EntryPoint70
{
	/// <summary>
	/// Builds the SDK objects a program uses: input, batch, the image library, the signature filter
	/// and the 1:N neural filter. One image packet, pre-processing, processing and reduction filter
	/// are shared by the signature filter and whatever reads the packet after a signature.
	/// </summary>
	public class EntryPoint70
	{
		public Input70.Input70 input;
		public Batch70.Batch70 batch;
		public ImageLibrary70.ImageLibrary imageLibrary;
		public ImagePacket70.ImagePacket70 imagePacket;
		public ImagePreProcessing70.ImagePreProcessing70 imagePreProcessing;
		public ImageProcessing70.ImageProcessing70 imageProcessing;
		public ReductionFilter70.ReductionFilter70 reductionFilter;
		public ImageSignatureFilter70.ImageSignatureFilter signatureFilter;
		public NeuralFilter70.NeuralFilter neuralFilter;
		public ImageSignature70.ImageSignature imageSignature = null;
		public Results_1N.Results_1N results_1N = null;
		RichTextBox display;
		TransAppletParameters70.TransAppletParameters70 parameters = null;

		/// <summary>
		/// The loaded batch set. A set given here is handed on to the signature filter and the
		/// matching engine behind the neural filter; a set whose signature filter the SDK refuses is
		/// reported and not taken, so the script keeps the set it had.
		/// </summary>
		public TransAppletParameters70.TransAppletParameters70 tranAppletPara
		{
			get { return parameters; }
			set
			{
				if (value == null || value.applyTo(signatureFilter, neuralFilter.me, display)) parameters = value;
			}
		}

		public EntryPoint70(RichTextBox display)
		{
			this.display = display;
			input = new Input70.Input70();
			batch = new Batch70.Batch70(display);
			imageLibrary = new ImageLibrary70.ImageLibrary(display);
			imagePacket = new ImagePacket70.ImagePacket70();
			imagePreProcessing = new ImagePreProcessing70.ImagePreProcessing70(display);
			imageProcessing = new ImageProcessing70.ImageProcessing70();
			reductionFilter = new ReductionFilter70.ReductionFilter70();
			signatureFilter = new ImageSignatureFilter70.ImageSignatureFilter(display, imagePacket,
				imagePreProcessing, imageProcessing, reductionFilter);
			neuralFilter = new NeuralFilter70.NeuralFilter(signatureFilter, display);
		}
	}
}
