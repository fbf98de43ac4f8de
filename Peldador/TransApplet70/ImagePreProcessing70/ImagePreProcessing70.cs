using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
	/// <summary>
	/// Reads images and returns new bitmaps: a plain copy of a file, a region, a 24-bit copy and a
	/// resized copy. Each returns null on failure and never throws.
	/// </summary>
	public class ImagePreProcessing70
	{
		RichTextBox display;

		public ImagePreProcessing70(RichTextBox display1)
		{
			display = display1;
		}

		/// <summary>
		/// The image of a file as a new bitmap that holds no file open.
		/// </summary>
		public Bitmap getPlainImage(string path)
		{
			try
			{
				using (Bitmap b = new Bitmap(path.Replace('\\', '/')))
				{
					return get24BitsImage(b);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The region x, y, w, h of the bitmap, clipped to it; a region with w or h of 0 is the whole image.
		/// </summary>
		public Bitmap getROIImagePixel(Bitmap b, int x, int y, int w, int h)
		{
			try
			{
				if (w <= 0 || h <= 0) return get24BitsImage(b);
				Rectangle r = Rectangle.Intersect(new Rectangle(x, y, w, h), new Rectangle(0, 0, b.Width, b.Height));
				if (r.Width <= 0 || r.Height <= 0) return null;
				Bitmap c = new Bitmap(r.Width, r.Height, PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(c))
				{
					g.DrawImage(b, new Rectangle(0, 0, r.Width, r.Height), r, GraphicsUnit.Pixel);
				}
				return c;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public Bitmap get24BitsImage(Bitmap b)
		{
			try
			{
				Bitmap c = new Bitmap(b.Width, b.Height, PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(c))
				{
					g.DrawImage(b, new Rectangle(0, 0, b.Width, b.Height));
				}
				return c;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// A new bitmap of w x h pixels with the image scaled into it; the source stays usable.
		/// </summary>
		public Bitmap getImageInPixelSize(Bitmap b, int w, int h)
		{
			try
			{
				Bitmap c = new Bitmap(w, h, PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(c))
				{
					g.DrawImage(b, new Rectangle(0, 0, w, h));
				}
				return c;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
