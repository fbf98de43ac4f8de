using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet80.VideoInput80;
using Peldador.TransApplet80.VideoFinderInput80;

namespace VideoFinder70.Tests
{
	/// <summary>
	/// Makes test clips with ffmpeg's lavfi sources; other test files may use it too.
	/// </summary>
	internal static class TestClips
	{
		/// <summary>
		/// A new empty folder under the system's temp folder.
		/// </summary>
		internal static string folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "vf70test_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Writes a clip of the given lavfi source (e.g. "testsrc=size=320x240:rate=25") and
		/// length; the codec follows the extension (mpeg4 for .avi).
		/// </summary>
		internal static void make(string path, string lavfiSource, int seconds)
		{
			ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", "-nostdin -v error -y -f lavfi -i \""
				+ lavfiSource + "\" -t " + seconds + (path.EndsWith(".avi") ? " -c:v mpeg4" : "") + " \"" + path + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			using (Process p = Process.Start(psi))
			{
				string error = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0) throw new InvalidOperationException("ffmpeg: " + error);
			}
		}
	}

	public class VideoInputTests
	{
		static long difference(Bitmap a, Bitmap b)
		{
			long d = 0;
			for (int y = 0; y < a.Height; y += 4)
				for (int x = 0; x < a.Width; x += 4)
				{
					Color p = a.GetPixel(x, y), q = b.GetPixel(x, y);
					d += Math.Abs(p.R - q.R) + Math.Abs(p.G - q.G) + Math.Abs(p.B - q.B);
				}
			return d;
		}

		[Fact]
		public void ClipOpensAndGivesFramesToItsEnd()
		{
			string dir = TestClips.folder();
			string clip = Path.Combine(dir, "clip.avi");
			TestClips.make(clip, "testsrc=size=320x240:rate=25", 6);

			VideoInput80 v = new VideoInput80("tmp1");
			v.setVideoFile(clip);
			Assert.True(v.getVideoFileStatus(), v.getMessage());
			Assert.Equal(clip, v.getVideoFile());
			Assert.InRange(v.getNumberOfSeconds(), 5.9f, 6.1f);

			using (Bitmap b2 = v.getBitmap(2))
			using (Bitmap b4 = v.getBitmap(4))
			using (Bitmap last = v.getBitmap(v.getNumberOfSeconds()))
			using (Bitmap lastFrame = v.getBitmap(5.96f))
			{
				Assert.Equal(new Size(320, 240), b2.Size);
				Assert.Equal(new Size(320, 240), b4.Size);
				Assert.True(difference(b2, b4) > 1000);
				// The time equal to the length gives the clip's last frame, the one at 5.96 s.
				Assert.NotNull(last);
				Assert.Equal(0, difference(last, lastFrame));
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void PathWrittenWithBackslashOpens()
		{
			string dir = TestClips.folder();
			TestClips.make(Path.Combine(dir, "clip.avi"), "testsrc=size=160x120:rate=10", 1);

			VideoInput80 v = new VideoInput80();
			v.setVideoFile(dir + "\\clip.avi");
			Assert.True(v.getVideoFileStatus(), v.getMessage());
			using (Bitmap b = v.getBitmap(0)) Assert.Equal(new Size(160, 120), b.Size);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void TextFileNamedAviDoesNotOpen()
		{
			string dir = TestClips.folder();
			string fake = Path.Combine(dir, "fake.avi");
			File.WriteAllText(fake, "not a video\n");

			VideoInput80 v = new VideoInput80();
			v.setVideoFile(fake);
			Assert.False(v.getVideoFileStatus());
			Assert.Contains("fake.avi", v.getMessage());
			Assert.Contains("Invalid data", v.getMessage());
			Assert.Null(v.getBitmap(0));
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// The window rebuilds a player from the old one's start, end and step before it opens the
		/// next clip: the old clip's length must not cap the start..end loops of a longer clip.
		/// </summary>
		[Fact]
		public void RebuiltPlayerSamplesTheNextLongerClipToItsEnd()
		{
			string dir = TestClips.folder();
			string shortClip = Path.Combine(dir, "short.avi"), longClip = Path.Combine(dir, "long.avi");
			TestClips.make(shortClip, "testsrc=size=160x120:rate=10", 2);
			TestClips.make(longClip, "testsrc=size=160x120:rate=10", 4);

			// As freshVideoSource does: the old player's settings carried into a new one.
			VideoInput80 old = new VideoInput80("tmp1");
			old.setVideoFile(shortClip);
			VideoInput80 v = new VideoInput80("tmp1");
			v.setSeconds_Start(old.getSeconds_Start());
			v.setSeconds_End(old.getSeconds_End());
			v.setSeconds_Step(old.getSeconds_Step());
			v.setVideoToImagesDir(old.getVideoToImagesDir());
			v.setVideoFile(longClip);
			Assert.InRange(v.getNumberOfSeconds(), 3.9f, 4.1f);
			Assert.Equal(v.getNumberOfSeconds(), v.getSeconds_End());
			Directory.Delete(dir, true);
		}

		[Fact]
		public void FolderListsItsClipsOnly()
		{
			string dir = TestClips.folder();
			TestClips.make(Path.Combine(dir, "b.avi"), "color=c=red:size=64x48", 1);
			TestClips.make(Path.Combine(dir, "a.avi"), "mandelbrot=size=64x48", 1);
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "text\n");
			string sep = "" + Path.DirectorySeparatorChar;

			VideoFinderInput80 f = new VideoFinderInput80(new RichTextBox());
			string[] list = f.getDirList(dir);
			Assert.Equal(new[] { dir + sep + "a.avi", dir + sep + "b.avi" }, list);
			Assert.Equal(new[] { "a", "b" }, f.getID());
			Assert.Equal(new[] { "a.avi", "b.avi" }, f.getName());
			Assert.Equal(new[] { dir + sep, dir + sep }, f.getPath());
			Assert.Equal(new[] { "0", "0" }, f.getX());
			Assert.Equal(new[] { "0", "0" }, f.getH());

			Assert.Null(f.getDirList(Path.Combine(dir, "missing")));
			Directory.Delete(dir, true);
		}
	}
}
