using System;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePacket70
{
	/// <summary>
	/// The image data shared by the signature filter and the neural net: the original image and the
	/// normalization grid (row-major, '0' = 48 background, '1' = 49 object cells) with the object
	/// cells' coordinates and count.
	/// </summary>
	public class ImagePacket70
	{
		public Bitmap imageOriginal;
		public int[] normalization;
		public int normalizationW;
		public int normalizationH;
		public int[] normalizationX;
		public int[] normalizationY;
		public int normalizationS;

		public ImagePacket70()
		{
		}
	}
}
