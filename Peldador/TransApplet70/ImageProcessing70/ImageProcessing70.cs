using System;

namespace Peldador.TransApplet70.ImageProcessing70
{
	/// <summary>
	/// Image processing object handed to the signature generator.
	/// </summary>
	public class ImageProcessing70
	{
		public ImageProcessing70()
		{
		}
	}
}
