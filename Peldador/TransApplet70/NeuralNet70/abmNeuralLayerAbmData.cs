using System;

namespace Peldador.TransApplet70.NeuralNet70
{
	/// <summary>
	/// The layer's settings and its training segment. The segment is kept in image pixels: x00 and
	/// y00 are the top left corner, x11 and y11 the width and height, xw and yh the image size.
	/// Blurring, sensitivity and symmetry start as the engine is set up (5, 50, translation = 3).
	/// </summary>
	class abmNeuralLayerAbmData
	{
		internal int iB_imageType;
		internal int iB_autoSegment;
		internal int iB_symmetry = 3;
		internal int iB_rotationType;
		internal int iB_translationType;
		internal int iB_scalingType;
		internal int iB_sensitivity = 50;
		internal int iB_blurring = 5;
		internal int iB_internalWeightCut;
		internal int iB_externalWeightCut;
		internal int iB_segmentSize;
		internal int iB_neuralNetMode;
		internal int x00, x11, y00, y11, xw, yh;
		public abmNeuralLayerAbmData() { }
	}
}
