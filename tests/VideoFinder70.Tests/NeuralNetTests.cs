using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.EntryPoint70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralNet70;
using Peldador.TransApplet70.Results_1N;

namespace VideoFinder70.Tests
{
	public class NeuralNetTests : IDisposable
	{
		readonly string dir;
		readonly RichTextBox box = new RichTextBox();
		readonly NeuralNet70 nn;
		readonly string a, b, aShifted, aView2;

		/// <summary>
		/// The net built with the packet, filters and neural filter the program's entry point
		/// builds, plus a BioFilter on the same signature filter; images of a dark object on a
		/// light ground: A an L shape, the same L moved, a second view of it (a little larger) and
		/// B a ring.
		/// </summary>
		public NeuralNetTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "nn" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(dir);
			EntryPoint70 ep = new EntryPoint70(box);
			nn = new NeuralNet70(box, ep.imagePacket, ep.reductionFilter, ep.signatureFilter,
				new BioFilter(ep.signatureFilter, box), ep.neuralFilter);
			a = draw("a.png", g => drawL(g, 40, 40, 1f));
			aShifted = draw("as.png", g => drawL(g, 90, 70, 1f));
			aView2 = draw("a2.png", g => drawL(g, 36, 36, 1.1f));
			b = draw("b.png", g => g.DrawEllipse(new Pen(Color.Black, 18), 60, 60, 90, 90));
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		static void drawL(Graphics g, int x, int y, float s)
		{
			g.FillRectangle(Brushes.Black, x, y, 20 * s, 100 * s);
			g.FillRectangle(Brushes.Black, x, y + 80 * s, 70 * s, 20 * s);
		}

		string draw(string name, Action<Graphics> paint)
		{
			using (Bitmap bmp = new Bitmap(200, 200))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					paint(g);
				}
				bmp.Save(dir + name);
			}
			return dir + name;
		}

		static long score(Results_1N r, int i)
		{
			return long.Parse(r.getScore(i));
		}

		[Fact]
		public void TrainedImageScoresAboveAnotherAndRetrainKeepsItFound()
		{
			Assert.True(nn.train(a));
			long sa = score(nn.findMatch11(a), 0);
			long sb = score(nn.findMatch11(b), 0);
			Assert.True(sa > 0 && sa > sb, "A " + sa + " B " + sb);

			Assert.True(nn.retrain(aView2));
			Assert.True(score(nn.findMatch11(a), 0) > 0);
			Assert.True(score(nn.findMatch11(aView2), 0) > 0);
		}

		[Fact]
		public void FindMatch1NScoresTheObjectWhereverItLies()
		{
			Assert.True(nn.train(a));
			Results_1N r = nn.findMatch1N(new string[] { a, b, aShifted });
			Assert.Equal(new string[] { "a.png", "b.png", "as.png" }, r.getImageName());
			Assert.Equal("as", r.getImageID(2));
			Assert.Equal(dir, r.getImagePath(0));
			Assert.True(score(r, 0) > score(r, 1) && score(r, 2) > score(r, 1), r.toStringTextFile());
			// moved 50 and 30 pixels: 25 and 15 cells of the 100 x 100 grid of a 200 x 200 image
			Assert.Equal(int.Parse(r.getX(0)) + 25, int.Parse(r.getX(2)));
			Assert.Equal(int.Parse(r.getY(0)) + 15, int.Parse(r.getY(2)));
		}

		[Fact]
		public void FindMatchNMWritesTheResultsOfEachKeyTrainedWhole()
		{
			string c1 = dir + "c1.txt";
			Assert.False(nn.train(a, 250, 20, 50, 50));
			Assert.True(nn.findMatchNM(new string[] { a }, new string[] { a, b }, c1));
			string text = File.ReadAllText(c1);
			Assert.StartsWith(a, text);
			Assert.Contains("a.png", text);
			Assert.Contains("b.png", text);
		}

		[Fact]
		public void TrainingOnASegmentFindsTheImage()
		{
			Assert.True(nn.train(a, 30, 30, 100, 120));
			Results_1N r = nn.findMatch1N(new string[] { a, b });
			Assert.True(score(r, 0) > 0 && score(r, 0) > score(r, 1), r.toStringTextFile());
		}

		[Theory]
		[InlineData(20, 300, 50, 50)]
		[InlineData(-10, 20, 50, 50)]
		public void SegmentOutsideTheImageIsRefused(int x, int y, int w, int h)
		{
			Assert.False(nn.train(a, x, y, w, h));
		}

		[Fact]
		public void RetrainBeforeTrainAndUnreadableImagesAreRefused()
		{
			Assert.False(nn.retrain(a));
			Assert.False(nn.train(dir + "missing.png"));
			Assert.True(nn.train(a));
			Assert.Single(nn.findMatch1N(new string[] { dir + "missing.png", a }).getImageName());

			// auto segmentation while no segment (so no image size) is set places the box in 0 x 0
			nn.setAutoSegment(1);
			Assert.False(nn.retrain(b));
			Assert.False(nn.train(b));
			Assert.True(score(nn.findMatch11(a), 0) > 0);
			Assert.True(nn.train(a, 0, 0, 200, 200));
		}
	}
}
