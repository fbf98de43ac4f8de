using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Hue and saturation of a pixel, both on 0..255, for the hue and saturation spreads of the
	/// template (positions 44 and 45).
	/// </summary>
	internal class HSI
	{
		public HSI()
		{
		}

		/// <summary>
		/// Hue angle on 0..255 (0 red, 85 green, 170 blue); a grey pixel has hue 0.
		/// </summary>
		internal int getHue(int r, int g, int b)
		{
			double x = 2.0 * r - g - b;
			double y = Math.Sqrt(3.0) * (g - b);
			if (x == 0 && y == 0) return 0;
			double h = Math.Atan2(y, x);
			if (h < 0) h += 2 * Math.PI;
			int hue = (int) (h * 256 / (2 * Math.PI));
			return hue > 255 ? 0 : hue;
		}

		/// <summary>
		/// Saturation 1 - min / mean on 0..255; black counts as 0.
		/// </summary>
		internal int getSaturation(int r, int g, int b)
		{
			int sum = r + g + b;
			if (sum == 0) return 0;
			int min = Math.Min(r, Math.Min(g, b));
			return 255 - 765 * min / sum;
		}
	}
}
