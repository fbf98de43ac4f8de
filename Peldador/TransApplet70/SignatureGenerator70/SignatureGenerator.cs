using System;
using System.Drawing;
using System.Windows.Forms;

using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.SignatureGenerator70
{
	/// <summary>
	/// Computes the 350-int signature of an image: 7 global values (mean brightness, colour type,
	/// mean R, G, B, brightness deviation, share of object cells), the 112-int colour template, and
	/// brightness and two colour values of each cell of an 11 x 7 grid. As a side effect the image
	/// packet gets the image and, through the reduction filter, its object/background grid.
	/// </summary>
	public class SignatureGenerator
	{
		private ImagePacket70.ImagePacket70 imgpk;
		private ImagePreProcessing70.ImagePreProcessing70 imgpp;
		private ImageProcessing70.ImageProcessing70 ip70;
		private ReductionFilter70.ReductionFilter70 rd70;

		private MessageWindow msg;
		private ColorClassification colorClassification;

		private string[] signatureFilterNames = { "Colour and grid 350" };
		private int signatureFilter = 0;
		private int signatureSize = 350;

		// images larger than this are shrunk to it first
		private int workW = 100;
		private int workH = 100;
		// the grid of cells at the end of the signature
		private int gridW = 11;
		private int gridH = 7;

		public SignatureGenerator(RichTextBox display1, ImagePacket70.ImagePacket70 pk, ImagePreProcessing70.ImagePreProcessing70 pp,
			ImageProcessing70.ImageProcessing70 ip, ReductionFilter70.ReductionFilter70 rd)
		{
			imgpk = pk;
			imgpp = pp;
			ip70 = ip;
			rd70 = rd;
			msg = new MessageWindow(display1);
			colorClassification = new ColorClassification(display1);
		}

		/// <summary>
		/// Selects a signature filter by index; false, with the choice unchanged, for an index that
		/// is not in getSignatureFilterNames.
		/// </summary>
		public bool setSignatureFilter(int x)
		{
			if (x < 0 || x >= signatureFilterNames.Length) return false;
			signatureFilter = x;
			return true;
		}

		public int getSignatureFilter()
		{
			return signatureFilter;
		}

		public string[] getSignatureFilterNames()
		{
			return (string[]) signatureFilterNames.Clone();
		}

		public int getSignatureFilterSize()
		{
			return signatureSize;
		}

		/// <summary>
		/// A new signature of the bitmap: status 1 with 350 attributes, or status -1 with a message
		/// when the image cannot be read. Sets the packet's imageOriginal and normalization grid; a
		/// failed image leaves no grid (normalization null).
		/// </summary>
		public ImageSignature70.ImageSignature getSignature(Bitmap b)
		{
			ImageSignature70.ImageSignature sig = new ImageSignature70.ImageSignature();
			imgpk.normalization = null;
			if (b == null)
			{
				msg.appendText("Signature: no image!\n");
				sig.setStatus(-1);
				return sig;
			}

			Bitmap work = null;
			try
			{
				imgpk.imageOriginal = b;
				if (b.Width * b.Height > workW * workH) work = imgpp.getImageInPixelSize(b, workW, workH);
				else work = imgpp.get24BitsImage(b);
				if (work == null)
				{
					msg.appendText("Signature: the image cannot be read!\n");
					sig.setStatus(-1);
					return sig;
				}

				int n = work.Width * work.Height;
				int[,] pixel = rd70.getCells(work, work.Width, work.Height);
				if (pixel == null || !rd70.reduce(work, imgpk))
				{
					msg.appendText("Signature: the image cannot be read!\n");
					sig.setStatus(-1);
					return sig;
				}
				int[] r = new int[n], g = new int[n], bl = new int[n];
				for (int i = 0; i < n; i++)
				{
					r[i] = pixel[i, 0]; g[i] = pixel[i, 1]; bl[i] = pixel[i, 2];
				}

				sig.setSignature(getAttributes(work, r, g, bl, colorClassification.getTemplate(r, g, bl)));
				sig.setStatus(1);
			}
			catch (Exception e)
			{
				msg.appendText("Signature: " + e.Message + "\n");
				sig.setStatus(-1);
			}
			finally
			{
				if (work != null) work.Dispose();
			}
			return sig;
		}

		public void setIsWindowsVersion(bool b)
		{
			msg.IsWindowsVersion = b;
		}

		public void setPrintConsoleMessage(bool b)
		{
			msg.PrintConsoleMessage = b;
		}

		/// <summary>
		/// The 350 attributes of a 24-bit image, given its pixels' channels and its colour template,
		/// whose grid is in the packet.
		/// </summary>
		private int[] getAttributes(Bitmap work, int[] r, int[] g, int[] bl, int[] template)
		{
			int n = r.Length;
			long sumR = 0, sumG = 0, sumB = 0, sumL = 0, sumLL = 0;
			for (int i = 0; i < n; i++)
			{
				int l = brightness(r[i], g[i], bl[i]);
				sumR += r[i]; sumG += g[i]; sumB += bl[i];
				sumL += l; sumLL += l * l;
			}

			int[] a = new int[signatureSize];
			double meanL = (double) sumL / n;
			a[0] = (int) (sumL / n);
			a[1] = colorClassification.getColorType(template);
			a[2] = (int) (sumR / n);
			a[3] = (int) (sumG / n);
			a[4] = (int) (sumB / n);
			a[5] = (int) Math.Sqrt(Math.Max(0, (double) sumLL / n - meanL * meanL));
			a[6] = imgpk.normalizationS * 100 / (imgpk.normalizationW * imgpk.normalizationH);
			Array.Copy(template, 0, a, 7, template.Length);

			// brightness and two colour values (red against green, blue against yellow) of each cell
			int p = 7 + template.Length;
			int[,] cell = rd70.getCells(work, gridW, gridH);
			for (int i = 0; i < gridW * gridH; i++)
			{
				int mr = cell[i, 0], mg = cell[i, 1], mb = cell[i, 2];
				a[p++] = brightness(mr, mg, mb);
				a[p++] = 128 + (mr - mg) / 2;
				a[p++] = 128 + (2 * mb - mr - mg) / 4;
			}
			return a;
		}

		private int brightness(int r, int g, int b)
		{
			return (299 * r + 587 * g + 114 * b) / 1000;
		}
	}
}
