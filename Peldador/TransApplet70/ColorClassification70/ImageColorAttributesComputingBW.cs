namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Black and white measure of an image: how far its pixels lie from grey.
	/// </summary>
	internal class ImageColorAttributesComputingBW
	{
		// the parent
		private ImageColorAttributesComputing a;

		public ImageColorAttributesComputingBW(ImageColorAttributesComputing a1)
		{
			this.a = a1;
		}

		/// <summary>
		/// Mean over all pixels of the largest channel offset from the pixel's own grey level
		/// (r + g + b) / 3, on 0..255, rounded up: 0 only when every pixel has r = g = b.
		/// </summary>
		internal int colorDeviationFromGray1()
		{
			int n = a.pixelsR.Length;
			if (n == 0) return 0;
			long sum = 0;
			for (int i = 0; i < n; i++)
			{
				sum += deviation(a.pixelsR[i], a.pixelsG[i], a.pixelsB[i]);
			}
			return (int) ((sum + n - 1) / n);
		}

		/// <summary>
		/// Largest channel offset of one pixel from its grey level.
		/// </summary>
		internal static int deviation(int r, int g, int b)
		{
			int m = (r + g + b) / 3;
			return System.Math.Max(System.Math.Abs(r - m), System.Math.Max(System.Math.Abs(g - m), System.Math.Abs(b - m)));
		}
	}
}
