/*
 * Checks the image signature filter, built as the program's entry point builds it, on bitmaps
 * drawn in code and saved as PNGs in a fresh temp folder or passed directly. Signatures hold 350
 * attributes and are compared here by summed absolute difference. The packet and reduction filter
 * are fields shared with the filter: after each getSignature call the packet holds that image's
 * normalisation grid, and resizing the reduction's grid changes later signatures. Other tests
 * cover colour-type counting, library files read back through ImageLibrary, and the choice of
 * filter. xUnit builds a new instance per test, so each test gets its own folder.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.ColorClassification70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.ReductionFilter70;

namespace VideoFinder70.Tests
{
	public class SignatureTests
	{
		/// <summary>
		/// Receives the filter's messages; the library test looks in its text for the write-failure
		/// message.
		/// </summary>
		RichTextBox display = new RichTextBox();
		/// <summary>
		/// Shared with the filter: after each getSignature it holds the last image and its
		/// normalisation grid, which the grid test reads.
		/// </summary>
		ImagePacket70 packet = new ImagePacket70();
		/// <summary>
		/// Also shared with the filter, so setNeuralNetWAndH on it changes the grid size of every
		/// later signature.
		/// </summary>
		ReductionFilter70 reduction = new ReductionFilter70();
		ImageSignatureFilter filter;
		string dir;

		public SignatureTests()
		{
			// as EntryPoint70 builds it
			filter = new ImageSignatureFilter(display, packet, new ImagePreProcessing70(display), new ImageProcessing70(), reduction);
			// The trailing separator lets paths be built by plain concatenation, as save and the
			// tests do.
			dir = Path.Combine(Path.GetTempPath(), "vf70sig_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(dir);
		}

		/// <summary>
		/// Writes the bitmap as PNG and disposes it, so the caller must not use b afterwards; the
		/// file name without extension becomes the signature's ID, "a" in the first test.
		/// </summary>
		string save(Bitmap b, string name)
		{
			string path = dir + name + ".png";
			b.Save(path, ImageFormat.Png);
			b.Dispose();
			return path;
		}

		/// <summary>
		/// The caller owns the returned bitmap; the Graphics is disposed before returning so all
		/// drawing is finished.
		/// </summary>
		static Bitmap draw(int w, int h, Color ground, Action<Graphics> paint)
		{
			Bitmap b = new Bitmap(w, h);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(ground);
				paint(g);
			}
			return b;
		}

		// a house on green ground under a blue sky, moved by dx, dy and scaled
		static Bitmap house(int dx, int dy, float scale)
		{
			// The transforms come before the shapes so they move and scale the whole scene. The
			// ground runs from -20 to 180, so after scaling by 0.95 and shifting 4 pixels (-16 to
			// 184) it still covers the 160-pixel width.
			return draw(160, 120, Color.SkyBlue, g =>
			{
				g.TranslateTransform(dx, dy);
				g.ScaleTransform(scale, scale);
				g.FillRectangle(Brushes.ForestGreen, -20, 80, 200, 120);
				g.FillRectangle(Brushes.Firebrick, 40, 40, 40, 40);
				g.FillPolygon(Brushes.SaddleBrown, new Point[] { new Point(30, 40), new Point(60, 15), new Point(90, 40) });
				g.FillEllipse(Brushes.Gold, 120, 12, 20, 20);
			});
		}

		/// <summary>
		/// Different background and shapes from the house, used as the far reference in the
		/// distance test.
		/// </summary>
		static Bitmap night()
		{
			return draw(160, 120, Color.MidnightBlue, g =>
			{
				g.FillEllipse(Brushes.Orange, 20, 30, 53, 53);
				g.FillRectangle(Brushes.LightGray, 100, 0, 26, 120);
				g.FillRectangle(Brushes.Purple, 0, 90, 160, 30);
			});
		}

		/// <summary>
		/// L1 distance over all 350 attributes, summed in a long.
		/// </summary>
		static long distance(ImageSignature a, ImageSignature b)
		{
			long d = 0;
			for (int k = 0; k < 350; k++) d += Math.Abs(a.getSignatureAttributes(k) - b.getSignatureAttributes(k));
			return d;
		}

		[Fact]
		public void OneSceneIsCloserThanAnotherScene()
		{
			ImageSignature a = filter.getSignature(save(house(0, 0, 1f), "a"));
			ImageSignature shifted = filter.getSignature(save(house(4, 3, 1f), "shifted"));
			ImageSignature scaled = filter.getSignature(save(house(0, 0, 0.95f), "scaled"));
			ImageSignature other = filter.getSignature(save(night(), "other"));

			Assert.Equal(1, a.getStatus());
			Assert.Equal(350, a.getSignatureAttributes().Length);
			Assert.Equal("a", a.getID());
			// Moved and scaled houses must be more than four times closer than the night scene: a
			// distance of 100 to the moved house needs over 400 to the night scene.
			Assert.True(distance(a, shifted) * 4 < distance(a, other));
			Assert.True(distance(a, scaled) * 4 < distance(a, other));
			Assert.True(distance(shifted, scaled) * 4 < distance(shifted, other));
		}

		[Fact]
		public void EachCallGivesANewEqualSignature()
		{
			Bitmap b = house(0, 0, 1f);
			ImageSignature s1 = filter.getSignature(b);
			ImageSignature s2 = filter.getSignature(b);
			// Each call returns a new object, yet the same bitmap must give identical attributes.
			Assert.NotSame(s1, s2);
			Assert.Equal(s1.getSignatureAttributes(), s2.getSignatureAttributes());
		}

		[Fact]
		public void BrightnessIsAttributeZero()
		{
			// Attribute 0 follows brightness: below 100 for all black, above 200 for all white.
			Assert.True(filter.getSignature(draw(120, 90, Color.Black, g => { })).getSignatureAttributes(0) < 100);
			Assert.True(filter.getSignature(draw(120, 90, Color.White, g => { })).getSignatureAttributes(0) > 200);
		}

		[Fact]
		public void UnreadableImageGivesStatusMinusOne()
		{
			// Three failures: no file at the path, a file that is not an image (through the
			// overload taking an ID), and a disposed bitmap. Each gives status -1 rather than an
			// exception, and the packet's grid is still null afterwards.
			Assert.Equal(-1, filter.getSignature(dir + "missing.png").getStatus());
			File.WriteAllText(dir + "text.png", "not an image");
			Assert.Equal(-1, filter.getSignature(dir + "text.png", "t").getStatus());
			Bitmap gone = new Bitmap(20, 20);
			gone.Dispose();
			Assert.Equal(-1, filter.getSignature(gone).getStatus());
			Assert.Null(packet.normalization);
		}

		[Fact]
		public void ObjectOnPlainGroundFillsTheGrid()
		{
			// a dark red square over the middle quarter of a white ground
			Bitmap b = draw(200, 200, Color.White, g => g.FillRectangle(Brushes.DarkRed, 50, 50, 100, 100));
			// The 200 x 200 image becomes a 100 x 100 grid, two pixels a cell, so the 100-pixel
			// square covers cells 25 to 74 on both axes: 50 x 50 = 2500 object cells. The
			// row-major char array holds '1' at row 50, column 50 and '0' at (10, 10) and row 50,
			// column 90.
			ImageSignature s = filter.getSignature(b);
			Assert.Same(b, packet.imageOriginal);
			Assert.Equal(100, packet.normalizationW);
			Assert.Equal(100, packet.normalizationH);
			Assert.Equal(2500, packet.normalizationS);
			Assert.Equal('1', packet.normalization[50 * 100 + 50]);
			Assert.Equal('0', packet.normalization[10 * 100 + 10]);
			Assert.Equal('0', packet.normalization[50 * 100 + 90]);
			Assert.Equal(25, s.getSignatureAttributes(6));
			for (int i = 0; i < packet.normalizationS; i++)
			{
				Assert.InRange(packet.normalizationX[i], 25, 74);
				Assert.InRange(packet.normalizationY[i], 25, 74);
			}

			// the neural net's grid size
			reduction.setNeuralNetWAndH(50);
			// At 50 cells a side each cell spans 4 pixels, so the square covers about 25 cells a
			// side; edge cells may add one, hence 625 to 676.
			filter.getSignature(b);
			Assert.Equal(50 * 50, packet.normalization.Length);
			Assert.InRange(packet.normalizationS, 25 * 25, 26 * 26);
			// A request of 101 must still give a grid 50 wide.
			reduction.setNeuralNetWAndH(101);
			filter.getSignature(b);
			Assert.Equal(50, packet.normalizationW);

			// a plain image has no object cells
			filter.getSignature(draw(100, 100, Color.Gray, g => { }));
			Assert.Equal(0, packet.normalizationS);
		}

		[Fact]
		public void ColourTypeOfDrawings()
		{
			Bitmap bw = draw(160, 120, Color.White, g =>
			{
				g.FillRectangle(Brushes.Black, 20, 20, 50, 40);
				g.FillEllipse(Brushes.Black, 90, 50, 50, 50);
			});
			// Attribute 1 is the colour type: 1 for black shapes on white.
			Assert.Equal(1, filter.getSignature(bw).getSignatureAttributes(1));

			Bitmap grey = draw(160, 120, Color.White, g =>
			{
				g.FillRectangle(new SolidBrush(Color.FromArgb(100, 100, 100)), 20, 20, 60, 50);
				g.FillEllipse(new SolidBrush(Color.FromArgb(170, 170, 170)), 80, 40, 60, 60);
				g.FillRectangle(Brushes.Black, 10, 90, 140, 10);
			});
			// Two grey levels plus black on white give type 2.
			Assert.Equal(2, filter.getSignature(grey).getSignatureAttributes(1));

			Color[] colours = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Magenta, Color.Cyan, Color.Orange, Color.White };
			Bitmap many = draw(160, 120, Color.White, g =>
			{
				for (int i = 0; i < colours.Length; i++) g.FillRectangle(new SolidBrush(colours[i]), i * 20, 0, 20, 120);
			});
			// Eight stripes of saturated colours and white are accepted as type 5 or 6.
			Assert.InRange(filter.getSignature(many).getSignatureAttributes(1), 5, 6);

			// black and red on white: two colours
			Bitmap two = draw(100, 100, Color.White, g =>
			{
				g.FillRectangle(Brushes.Black, 10, 10, 40, 30);
				g.FillRectangle(Brushes.Red, 50, 50, 40, 40);
			});
			Assert.InRange(filter.getSignature(two).getSignatureAttributes(1), 3, 4);

			// the second page of one statistics array: a black box on yellow, then a red gradient page
			ColorClassification colour = new ColorClassification(display);
			// template turns each image into the classifier's statistics array; the yellow page is
			// used only as the first page of the array below.
			int[] yellowPage = template(colour, draw(100, 100, Color.Yellow, g => g.FillRectangle(Brushes.Black, 10, 10, 40, 30)));
			int[] redPage = template(colour, draw(100, 100, Color.White, g =>
			{
				g.FillRectangle(new LinearGradientBrush(new Point(0, 0), new Point(100, 0), Color.FromArgb(120, 10, 0), Color.FromArgb(255, 100, 80)), 0, 0, 100, 60);
				g.FillRectangle(Brushes.Black, 10, 70, 40, 20);
				g.FillRectangle(new SolidBrush(Color.FromArgb(40, 0, 50)), 0, 95, 100, 5);
			}));
			// On its own the gradient page is type 4.
			Assert.Equal(4, colour.getColorType(redPage));
			// With the red page as the second page of one array, getColor called with 112 and 0
			// must give type 4 as well.
			Assert.Equal(4, new ImageColor().getColor(yellowPage.Concat(redPage).ToArray(), 112, 0));

			// a pixel whose channels lie 5 to 9 percent from their mean votes 4 for types 1 and 2
			Votes votes = new Votes();
			// The mean is 100 and green and blue lie 8 from it, 8 percent.
			votes.vote(100, 108, 92);
			Assert.Equal(4, votes.colorArray[1]);
			Assert.Equal(4, votes.colorArray[2]);
		}

		/// <summary>
		/// Splits the bitmap into row-major R, G and B arrays, index i = y * width + x, and passes
		/// them to getTemplate.
		/// </summary>
		static int[] template(ColorClassification colour, Bitmap b)
		{
			int n = b.Width * b.Height;
			int[] r = new int[n], g = new int[n], bl = new int[n];
			for (int i = 0; i < n; i++)
			{
				Color p = b.GetPixel(i % b.Width, i / b.Width);
				r[i] = p.R; g[i] = p.G; bl[i] = p.B;
			}
			return colour.getTemplate(r, g, bl);
		}

		// the colour vote steps are protected
		class Votes : ImageColorLow1
		{
			/// <summary>
			/// Exposes the protected voting step so the test can vote one pixel and read
			/// colorArray.
			/// </summary>
			internal void vote(int r, int g, int b) { step14_15_16_A(r, g, b); }
		}

		[Fact]
		public void LibraryFilesHoldOneRecordPerReadableImage()
		{
			// broken.png is unreadable, so of the three paths only two records are expected.
			File.WriteAllText(dir + "broken.png", "not an image");
			string[] paths = { save(house(0, 0, 1f), "house"), dir + "broken.png", save(night(), "night") };
			ImageLibrary library = new ImageLibrary(display);

			// The file begins with two header lines, the record count 2 and 357, the number of tab
			// fields in each record, followed by the house and night records.
			Assert.True(filter.getLibrary(paths, dir + "lib.txt"));
			Assert.True(library.load(dir + "lib.txt"));
			Assert.Equal(2, library.getPrimaryLibraryLimit());
			SignatureList list = library.getList();
			Assert.Equal("house", list.CurrentItem().getID());
			Assert.Equal(350, list.CurrentItem().getM());
			Assert.Equal(new[] { "2", "357" }, File.ReadAllLines(dir + "lib.txt").Take(2));

			string[] ids = { "h1", "b1", "n1" };
			// Each image takes an ID and x, y, w and h strings. The unreadable second entry is
			// dropped, so h1 is followed by n1, and n1's x of "x" is stored as "0".
			Assert.True(filter.getSegmentLibrary(paths, ids, new[] { "10", "0", "x" }, new[] { "5", "0", "0" },
				new[] { "60", "0", "80" }, new[] { "40", "0", "60" }, dir + "seg.txt"));
			Assert.True(library.load(dir + "seg.txt"));
			Assert.Equal(2, library.getPrimaryLibraryLimit());
			list = library.getList();
			Assert.Equal("h1", list.CurrentItem().getID());
			Assert.Equal("10", list.CurrentItem().getImageX());
			Assert.Equal("60", list.CurrentItem().getImageW());
			list.Advance();
			Assert.Equal("n1", list.CurrentItem().getID());
			Assert.Equal("0", list.CurrentItem().getImageX());

			// a file that cannot be written is reported in the window, not thrown
			string noFolder = dir + "none" + Path.DirectorySeparatorChar + "lib.txt";
			filter.getLibrary(paths, noFolder);
			Assert.False(File.Exists(noFolder));
			Assert.Contains("Cannot write to file", display.Text);
		}

		[Fact]
		public void SignatureFilterChoice()
		{
			// Only one signature filter exists, so index 0 is accepted, 1 and -1 are refused, and
			// the choice stays 0.
			Assert.Single(filter.getSignatureFilterNames());
			Assert.True(filter.setSignatureFilter(0));
			Assert.False(filter.setSignatureFilter(1));
			Assert.False(filter.setSignatureFilter(-1));
			Assert.Equal(0, filter.getSignatureFilter());
		}
	}
}
