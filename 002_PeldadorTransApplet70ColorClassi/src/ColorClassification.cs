using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Colour classification of an image: its 112-int attribute template and its colour type,
	/// 1 black and white, 2 grey, 3 two-colour, 4 two-colour bled, 5 colour, 6 colour bled.
	/// </summary>
	public class ColorClassification
	{
		private MessageWindow msg;
		private ImageColorAttributes attributes;
		private ImageColor imageColor;

		public ColorClassification(RichTextBox display1)
		{
			msg = new MessageWindow(display1);
			attributes = new ImageColorAttributes(this);
			imageColor = new ImageColor();
		}

		/// <summary>
		/// The 112 attributes of every pixel of the bitmap; null when the bitmap cannot be read.
		/// </summary>
		public int[] getTemplate(Bitmap b)
		{
			int[] r, g, bl;
			if (!getPixels(b, out r, out g, out bl)) return null;
			attributes.setData(r, g, bl);
			return attributes.getTemplate();
		}

		/// <summary>
		/// Colour type 1..6 of a template made by getTemplate.
		/// </summary>
		public int getColorType(int[] template)
		{
			return imageColor.getColor(template, 0, 0);
		}

		public void appendText(string s)
		{
			msg.appendText(s);
		}

		/// <summary>
		/// The channels of every pixel, row by row, read as 24-bit RGB.
		/// </summary>
		private bool getPixels(Bitmap b, out int[] r, out int[] g, out int[] bl)
		{
			r = null; g = null; bl = null;
			try
			{
				int w = b.Width, h = b.Height;
				BitmapData bd = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				int stride = bd.Stride;
				byte[] data = new byte[stride * h];
				Marshal.Copy(bd.Scan0, data, 0, data.Length);
				b.UnlockBits(bd);

				r = new int[w * h]; g = new int[w * h]; bl = new int[w * h];
				for (int y = 0; y < h; y++)
				{
					for (int x = 0; x < w; x++)
					{
						int k = y * stride + 3 * x;
						bl[y * w + x] = data[k];
						g[y * w + x] = data[k + 1];
						r[y * w + x] = data[k + 2];
					}
				}
				return true;
			}
			catch (Exception e)
			{
				appendText("Color classification: cannot read the image: " + e.Message + "\n");
				return false;
			}
		}
	}
}
