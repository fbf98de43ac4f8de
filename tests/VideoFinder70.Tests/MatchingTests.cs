/*
 * xUnit tests of the matching side on real pictures: short clips made with ffmpeg, which must be
 * on the PATH, and PNG scenes drawn in code. They check that the neural filter finds only the
 * frames of the key's clip, that BioFilter 1:1 and 1:N scores separate scenes, and that N:M
 * matching writes one block per query to text and HTML files. They also check training and the
 * trained mode, the refusal of a signature of another length, and the matching engine's diagnosis.
 * Each test uses its own temporary folder and RichTextBox, and some assert on the messages the SDK
 * writes there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.EntryPoint70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.MatchingEngine70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet80.VideoInput80;

namespace VideoFinder70.Tests
{
	public class MatchingTests
	{
		static string tempDir()
		{
			string d = Path.Combine(Path.GetTempPath(), "vf70match_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d + Path.DirectorySeparatorChar;
		}

		static void clip(string file, string source)
		{
			// -y overwrites any existing file and -v error keeps the output quiet; lavfi draws the
			// given test source, 12 seconds long, in yuv420p.
			Process p = Process.Start(new ProcessStartInfo("ffmpeg",
				"-v error -y -f lavfi -i " + source + " -t 12 -pix_fmt yuv420p \"" + file + "\"") { UseShellExecute = false });
			p.WaitForExit();
			// A non-zero exit fails the test here, before any matching runs on a missing or broken
			// clip.
			Assert.Equal(0, p.ExitCode);
		}

		/// <summary>
		/// A frame signature as the window makes it: the frame shrunk to 100 x 100, then signed, then
		/// tagged with the frame's ID, the clip's name and folder.
		/// </summary>
		static ImageSignature frameSignature(EntryPoint70 ep, VideoInput80 v, float t, string dir, string name)
		{
			Bitmap b = v.getBitmap(t);
			// Shrinking to 100 x 100 before signing gives every frame the same input size,
			// whatever the clip's resolution.
			Bitmap s = ep.imagePreProcessing.getImageInPixelSize(b, 100, 100);
			// The path, name and ID given here are placeholders that the following lines
			// overwrite.
			ImageSignature sig = ep.signatureFilter.getSignature(s, "path", "name", "ID", 0, 0, 0, 0);
			// Clip name, whole seconds in six digits and "_00"; e.g. a.mp4 at t = 7 gives
			// "a_000007_00".
			sig.setID(Path.GetFileNameWithoutExtension(name) + "_" + ((int) t).ToString("000000") + "_00");
			sig.setImageName(name);
			sig.setImagePath(dir);
			return sig;
		}

		[Fact]
		public void NeuralFilterFindsTheFramesOfTheKeysSceneOnly()
		{
			string d = tempDir();
			clip(d + "a.mp4", "testsrc=size=320x240:rate=5");
			clip(d + "b.mp4", "mandelbrot=size=320x240:rate=5");
			RichTextBox box = new RichTextBox();
			EntryPoint70 ep = new EntryPoint70(box);
			VideoInput80 va = new VideoInput80("ma"), vb = new VideoInput80("mb");
			va.setVideoFile(d + "a.mp4");
			vb.setVideoFile(d + "b.mp4");

			// The source library, saved and loaded as the window's search library.
			ImageLibrary src = new ImageLibrary(box);
			// t = 0, 3, 6 and 9 give four frames from each clip, eight signatures in all.
			for (int t = 0; t < 12; t += 3)
			{
				Assert.True(src.addSignature(frameSignature(ep, va, t, d, "a.mp4")));
				Assert.True(src.addSignature(frameSignature(ep, vb, t, d, "b.mp4")));
			}
			Assert.True(src.backup(d + "lib.txt"));
			Assert.True(ep.imageLibrary.load(d + "lib.txt"));
			// The filter is given the library only after the load, so it searches the eight saved
			// records.
			Assert.True(ep.neuralFilter.setLibrary(ep.imageLibrary));

			ImageSignature keyA = frameSignature(ep, va, 7, d, "a.mp4");
			Results_1N r = ep.neuralFilter.findMatch1N(keyA);
			// Exactly the four frames of clip a come back, and none of clip b.
			Assert.Equal(4, r.getN());
			for (int i = 0; i < r.getN(); i++)
			{
				Assert.StartsWith("a_", r.getImageID(i));
				Assert.True(int.Parse(r.getScore(i)) >= ep.neuralFilter.me.getThreshold());
			}

			ImageSignature keyB = frameSignature(ep, vb, 7, d, "b.mp4");
			r = ep.neuralFilter.findMatch1N(keyB);
			// For the other clip only success and the clip prefix are checked, not the count.
			Assert.True(r.getStatus());
			for (int i = 0; i < r.getN(); i++)
				Assert.StartsWith("b_", r.getImageID(i));

			// A failed match (no signature) hands back an empty result, not the last key's hits.
			r = ep.neuralFilter.findMatch1N(keyA);
			Assert.True(r.getStatus());
			r = ep.neuralFilter.findMatch1N(null);
			Assert.NotNull(r);
			Assert.False(r.getStatus());
		}
	
		/// <summary>
		/// Scene 0: sky, sun and grass (variant v moves the sun); scene 1: red and white checks;
		/// scene 2: a dark blue field with a white bar.
		/// </summary>
		static string image(string dir, string id, int scene, int v)
		{
			// All scenes are 160 x 120; in scene 0 the sun moves 3 pixels right for each step of
			// v, e.g. v = 2 puts it at x = 26.
			using (Bitmap b = new Bitmap(160, 120))
			using (Graphics g = Graphics.FromImage(b))
			{
				if (scene == 0)
				{
					g.Clear(Color.SkyBlue);
					g.FillRectangle(Brushes.ForestGreen, 0, 80, 160, 40);
					g.FillEllipse(Brushes.Yellow, 20 + 3 * v, 15, 30, 30);
				}
				else if (scene == 1)
				{
					g.Clear(Color.White);
					for (int x = 0; x < 160; x += 20)
						for (int y = (x / 20) % 2 * 20; y < 120; y += 40)
							g.FillRectangle(Brushes.Red, x, y, 20, 20);
				}
				else
				{
					g.Clear(Color.Navy);
					g.FillRectangle(Brushes.White, 10, 50, 140, 20);
				}
				string path = dir + id + ".png";
				b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
				return path;
			}
		}

		/// <summary>
		/// A BioFilter as a program builds it, on the signature filter EntryPoint70 builds.
		/// </summary>
		static BioFilter bioFilter(RichTextBox box)
		{
			// Each call builds a new EntryPoint70, so filters from separate calls share only the
			// box.
			EntryPoint70 ep = new EntryPoint70(box);
			return new BioFilter(ep.signatureFilter, box);
		}

		static ImageSignatureFilter signatureFilter(RichTextBox box)
		{
			return new EntryPoint70(box).signatureFilter;
		}

		[Fact]
		public void BioFilterOneToOneScoresAnImageWithItselfHighest()
		{
			string d = tempDir();
			string p0 = image(d, "s0", 0, 0), p1 = image(d, "s1", 1, 0);
			BioFilter bf = bioFilter(new RichTextBox());
			// The same file on both sides scores exactly 100 in a single result, and another scene
			// scores lower.
			Results_1N r = bf.findMatch11(p0, p0);
			Assert.Equal(1, r.getN());
			Assert.Equal("100", r.getScore(0));
			r = bf.findMatch11(p0, p1);
			Assert.Equal(1, r.getN());
			Assert.True(int.Parse(r.getScore(0)) < 100);
		}

		[Fact]
		public void BioFilterOneToManyReturnsTheMatchingEntries()
		{
			string d = tempDir();
			// Two sun positions of scene 0, then scenes 1 and 2; the key uses the sun position
			// between the two, so only the scene-0 entries should match.
			string[] paths = { image(d, "s0", 0, 0), image(d, "s0b", 0, 2), image(d, "s1", 1, 0), image(d, "s2", 2, 0) };
			RichTextBox box = new RichTextBox();
			Assert.True(signatureFilter(box).getLibrary(paths, d + "a1.txt"));
			string key = image(d, "key", 0, 1);
			Results_1N r = bioFilter(box).findMatch1N(key, d + "a1.txt", d + "b1.txt");
			List<string> ids = new List<string>();
			for (int i = 0; i < r.getN(); i++) ids.Add(r.getImageID(i));
			// The IDs are sorted because only which entries match is checked, not their order.
			ids.Sort();
			Assert.Equal(new[] { "s0", "s0b" }, ids.ToArray());
		}

		[Fact]
		public void BioFilterSetToSetWritesABlockPerQueryToEachFile()
		{
			string d = tempDir();
			RichTextBox box = new RichTextBox();
			ImageSignatureFilter sf = signatureFilter(box);
			// a1.txt holds the three queries and a2.txt the two targets; t0 is scene 0 with the
			// sun one step from q0's.
			Assert.True(sf.getLibrary(new[] { image(d, "q0", 0, 1), image(d, "q1", 1, 0), image(d, "q2", 2, 0) }, d + "a1.txt"));
			Assert.True(sf.getLibrary(new[] { image(d, "t0", 0, 0), image(d, "t1", 1, 0) }, d + "a2.txt"));
			BioFilter bf = bioFilter(box);
			Assert.True(bf.findMatchNM(d + "a1.txt", d + "a2.txt", d + "b1.txt"));

			string text = File.ReadAllText(d + "b1.txt");
			foreach (string q in new[] { "q0", "q1", "q2" })
				Assert.Contains(q + "\r\nID\tName", text);
			// Only the text between q0 and q1 is searched, so t0 must appear in q0's own block
			// with a score from 80 to 100.
			Assert.Matches("\nt0\tt0.png\t[^\n]*\t(8\\d|9\\d|100)\t", text.Substring(text.IndexOf("q0"), text.IndexOf("q1") - text.IndexOf("q0")));
			foreach (string f in new[] { "b1.htm", "b1.html" })
			{
				string html = File.ReadAllText(d + f);
				// The HTML files get one h3 heading per query and a single html and body wrapper.
				Assert.Equal(3, Regex.Matches(html, "<h3>").Count);
				Assert.Single(Regex.Matches(html, "<html>"));
				Assert.Single(Regex.Matches(html, "<body>"));
			}

			// One set against itself, with the same library object on both sides of the list loop:
			// every query still finds itself.
			ImageLibrary lib = new ImageLibrary(box);
			Assert.True(lib.load(d + "a1.txt"));
			MatchingEngineObject meo = new MatchingEngineObject(new MatchingEngine(box));
			meo.isVersion2007 = true;
			Assert.True(meo.match_NToM(lib, lib, d + "nn.txt"));
			text = File.ReadAllText(d + "nn.txt");
			foreach (string q in new[] { "q0", "q1", "q2" })
				Assert.Matches(q + "\r\nID[^\n]*\n" + q + "\t" + q + ".png\t[^\t]*\t100\t", text);
		}

		[Fact]
		public void TrainedBioFilterTurnsAwayPairsOutsideTheLearntRadius()
		{
			string d = tempDir();
			RichTextBox box = new RichTextBox();
			string[] paths = { image(d, "s0", 0, 0), image(d, "s0b", 0, 1), image(d, "s0c", 0, 2), image(d, "s1", 1, 0) };
			ImageSignatureFilter sf = signatureFilter(box);
			Assert.True(sf.getLibrary(paths, d + "a1.txt"));
			File.WriteAllText(d + "match.txt", "s0\ts0b\r\ns0b\ts0c\r\n");
			// "none" is not an ID in the library, so training on this list fails.
			File.WriteAllText(d + "bad.txt", "s0\tnone\r\n");
			BioFilter bf = bioFilter(box);

			Assert.False(bf.training(d + "a1.txt", d + "missing.txt"));
			Assert.False(bf.training(d + "a1.txt", d + "bad.txt"));
			// Failed training attempts leave the filter untrained.
			Assert.False(bf.isTrained());
			Assert.True(bf.training(d + "a1.txt", d + "match.txt"));
			Assert.True(bf.isTrained());

			ImageSignature s0 = sf.getSignature(paths[0]), s0b = sf.getSignature(paths[1]), s1 = sf.getSignature(paths[3]);
			// With threshold 0, the untrained filter lets the s0 and s1 pair through; that result
			// is then compared with mode 1.
			bf.setThreshold(0);
			Assert.Equal(1, bf.findMatch11(s0, s1).getN());
			bf.setBioFilterMode(1);
			// Mode 1 turns away s0 against s1, which lie outside the learnt radius, but keeps s0
			// against s0b, a trained pair.
			Assert.Equal(0, bf.findMatch11(s0, s1).getN());
			Assert.Equal(1, bf.findMatch11(s0, s0b).getN());
		}

		[Fact]
		public void SignatureOfAnotherLengthIsRefused()
		{
			string d = tempDir();
			RichTextBox box = new RichTextBox();
			ImageSignature s0 = signatureFilter(box).getSignature(image(d, "s0", 0, 0));
			ImageSignature shorter = new ImageSignature();
			// 112 values with status 1 pass the computed check but differ in length from a real
			// signature, so the match is refused with a message.
			shorter.setSignature(new int[112]);
			shorter.setStatus(1);
			Results_1N r = bioFilter(box).findMatch11(s0, shorter);
			Assert.Equal(0, r.getN());
			Assert.Contains("Image Template MisMatch", box.Text);
		}

		[Fact]
		public void DiagnosisCountsNoFaultForASignatureAgainstItself()
		{
			string d = tempDir();
			RichTextBox box = new RichTextBox();
			ImageSignatureFilter sf = signatureFilter(box);
			ImageSignature s0 = sf.getSignature(image(d, "s0", 0, 0)), s1 = sf.getSignature(image(d, "s1", 1, 0));
			MatchingEngineObject meo = new MatchingEngineObject(new MatchingEngine(box));
			// Against itself the diagnosis counts 0; against another scene it counts more than 0.
			Assert.Equal(0, meo.match_1To1_Diagnosis(s0, s0, 10));
			Assert.True(meo.match_1To1_Diagnosis(s0, s1, 10) > 0);
		}
	}
}
