/*
 * Drives the main window through its buttons, menus and dialogs as a user would, on clips made
 * with the shared clip helper. The fixture makes the clips once and runs the source and key
 * signature jobs, leaving source.txt and key.txt in the window's data folder; later tests read or
 * load those files and several write and read b1.txt there. Dialogs are answered by a timer that
 * clicks their accept button. Jobs that run on a worker are awaited by pumping the message loop
 * until the worker has written a message and released its lock on the form. Each test builds its
 * own window and disposes it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Peldador.VideoFinder70;
using Xunit;

// Mono's Windows Forms and GDI+ are not safe when test classes build controls on several threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VideoFinder70.Tests
{
	/// <summary>
	/// Clips made once: source folder with A (testsrc, 12 s) and B (mandelbrot, 8 s), a key
	/// folder with keyA (seconds 2-7 of A). The window then builds the source library
	/// (source.txt) and the key signatures (key.txt) in its data folder, through its buttons.
	/// </summary>
	public class WindowFixture : IDisposable
	{
		/// <summary>
		/// messages keeps the text of both signature jobs for the test that checks the save
		/// message.
		/// </summary>
		internal string root, sourceDir, keyDir, keyClip, messages;
		/// <summary>
		/// Saved because opening a key makes its folder current; Dispose restores it.
		/// </summary>
		string cwd = Directory.GetCurrentDirectory();

		public WindowFixture()
		{
			root = TestClips.folder();
			sourceDir = Path.Combine(root, "source");
			keyDir = Path.Combine(root, "key");
			Directory.CreateDirectory(sourceDir);
			Directory.CreateDirectory(keyDir);
			string a = Path.Combine(sourceDir, "A.avi");
			// 12 seconds at 10 frames a second; B below is 8 seconds.
			TestClips.make(a, "testsrc=size=320x240:rate=10", 12);
			TestClips.make(Path.Combine(sourceDir, "B.avi"), "mandelbrot=size=320x240:rate=10", 8);
			keyClip = Path.Combine(keyDir, "keyA.avi");
			// Five seconds of A from its 2-second mark, timestamps reset so the key starts at
			// zero.
			TestClips.make(keyClip, "movie=" + a + ",trim=start=2,setpts=PTS-STARTPTS", 5);

			using (Form1 f = WindowTests.open())
			{
				// The source job runs before the key job; the text is read between them because
				// runWorker clears the text box before each job.
				WindowTests.chooseSource(f, sourceDir);
				WindowTests.runWorker(f, f.buttonSourceSignature);
				messages = f.richTextBox1.Text;
				WindowTests.openKey(f, keyClip);
				WindowTests.runWorker(f, f.buttonKeySignature);
				messages += f.richTextBox1.Text;
			}
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(cwd);
			// An IOException while deleting is swallowed so cleanup does not fail the run.
			try { Directory.Delete(root, true); } catch (IOException) { }
		}
	}

	public class WindowTests : IClassFixture<WindowFixture>
	{
		WindowFixture fx;

		public WindowTests(WindowFixture fixture)
		{
			fx = fixture;
		}

		// ---- driving the window as a user would ----

		/// <summary>
		/// The window as Program builds it, shown so its buttons can be clicked.
		/// </summary>
		internal static Form1 open()
		{
			Form1 f = new Form1();
			f.Show();
			// Lets the form finish loading and painting before any click.
			Application.DoEvents();
			return f;
		}

		/// <summary>
		/// Presses the default button of the next n dialogs, as a user accepting what is filled in.
		/// </summary>
		static void acceptDialogs(int n)
		{
			// A Windows Forms timer ticks on the UI thread, so it also fires inside a modal
			// dialog's loop. Every 200 ms it clicks the default button of the first visible form
			// other than the main window, one click per tick.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 200;
			t.Tick += (s, e) =>
			{
				foreach (Form d in Application.OpenForms)
				{
					if (d is Form1 || !d.Visible || d.AcceptButton == null) continue;
					// n counts clicks still owed: with n = 2 the first tick clicks and leaves 1,
					// the second stops the timer and then clicks.
					if (--n == 0) t.Stop();
					d.AcceptButton.PerformClick();
					return;
				}
			};
			t.Start();
		}

		static void pumpUntil(Func<bool> done, int seconds = 120)
		{
			// Polls every 20 ms while processing window messages so the window stays responsive;
			// fails the test after the given seconds, 120 by default.
			Stopwatch w = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(w.Elapsed.TotalSeconds < seconds, "timed out");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Clicks a job that runs on a worker and pumps the window until the worker lets go of the
		/// form: every job writes its first message while it holds the lock.
		/// </summary>
		internal static void runWorker(Form1 f, Button b)
		{
			// Cleared so an empty text box means the job has not yet written its first message.
			f.setText("");
			b.PerformClick();
			pumpUntil(() =>
			{
				// The form is the worker's lock: TryEnter succeeds only after the worker releases
				// it, and Exit gives it back at once. Checking the text first keeps the test from
				// taking the lock before the worker has.
				if (f.richTextBox1.TextLength == 0 || !Monitor.TryEnter(f)) return false;
				Monitor.Exit(f);
				return true;
			});
		}

		static void menu(Form1 f, string text)
		{
			// Searches the drop-down items of every top-level menu; Single throws if no item, or
			// more than one, has this text.
			f.menuStrip1.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>())
				.Single(i => i.Text == text).PerformClick();
		}

		internal static void chooseSource(Form1 f, string dir)
		{
			f.folderBrowserDialog1.SelectedPath = dir;
			// Armed before the click because the dialog blocks until answered; the accepted dialog
			// returns the preset path.
			acceptDialogs(1);
			f.buttonSource.PerformClick();
		}

		internal static void openKey(Form1 f, string clip)
		{
			f.openFileDialog1.FileName = clip;
			// As in chooseSource: the preset file name is what the accepted dialog returns.
			acceptDialogs(1);
			f.buttonKey.PerformClick();
		}

		static string[] records(string library)
		{
			// Skips the two header lines and any blank lines, leaving one record per element.
			return File.ReadAllLines(library).Skip(2).Where(l => l.Length > 0).ToArray();
		}

		static void playAndStop(Form1 f, Button play, Button stop, System.Windows.Forms.Timer timer, PictureBox box)
		{
			// The wait ends when playing puts a different frame in the box, within 20 seconds.
			Image first = box.Image;
			play.PerformClick();
			Assert.True(timer.Enabled);
			pumpUntil(() => box.Image != first, 20);
			Assert.Contains("Time ", f.richTextBox1.Text);
			stop.PerformClick();
			Assert.False(timer.Enabled);
		}

		/// <summary>
		/// The search library from the saved source library, then the match on a worker.
		/// </summary>
		Form1 matched()
		{
			// Loads the saved source library as the search library, then matches the key
			// signatures the fixture left in key.txt.
			Form1 f = open();
			f.buttonLoadLib.PerformClick();
			runWorker(f, f.buttonMatch);
			return f;
		}

		// ---- one test per window job ----

		[Fact]
		public void OpenKeyShowsItsFirstFrameAndMakesItsFolderCurrent()
		{
			using (Form1 f = open())
			{
				openKey(f, fx.keyClip);
				Assert.Equal(fx.keyClip, f.textBox1.Text);
				Assert.NotNull(f.pictureBox1.Image);
				// Opening the key makes its folder current; compared without a trailing separator.
				Assert.Equal(fx.keyDir, Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar));
			}
		}

		[Fact]
		public void PlayKeyStepsTheFrameUntilStop()
		{
			using (Form1 f = open())
			{
				// Opens the key through the gui object instead of the dialog, so play has a clip.
				Assert.True(f.gui.Button_Key(fx.keyClip));
				playAndStop(f, f.buttonPlayKey, f.buttonStopKey, f.timer1, f.pictureBox1);
			}
		}

		[Fact]
		public void ChooseSourceFolderListsItsClipsAndShowsTheFirst()
		{
			using (Form1 f = open())
			{
				chooseSource(f, fx.sourceDir);
				Assert.Equal(fx.sourceDir, f.textBox2.Text);
				// File names are sorted before comparing, so the listing order is not assumed.
				Assert.Equal(new[] { "A.avi", "B.avi" }, f.gui.imageAbsoultePath.Select(Path.GetFileName).OrderBy(s => s));
				Assert.Equal(f.gui.imageAbsoultePath[0], f.gui.theAbsoluete_Source);
				Assert.NotNull(f.pictureBox2.Image);
			}
		}

		[Fact]
		public void BrowseSourcesNextPreviousFirst()
		{
			using (Form1 f = open())
			{
				chooseSource(f, fx.sourceDir);
				string[] list = f.gui.imageAbsoultePath;
				// Next moves to the second clip and reopens the player on it; Previous goes back,
				// and First returns to index 0 from anywhere.
				f.buttonNextSource.PerformClick();
				Assert.Equal(list[1], f.gui.theAbsoluete_Source);
				Assert.Equal(list[1], f.videoSource.getVideoFile());
				f.buttonPreviousSource.PerformClick();
				Assert.Equal(list[0], f.videoSource.getVideoFile());
				f.buttonNextSource.PerformClick();
				f.buttonFirstSource.PerformClick();
				Assert.Equal(list[0], f.videoSource.getVideoFile());
			}
		}

		[Fact]
		public void PlaySourceStepsTheFrameUntilStop()
		{
			using (Form1 f = open())
			{
				chooseSource(f, fx.sourceDir);
				playAndStop(f, f.buttonPlaySource, f.buttonStopSource, f.timer2, f.pictureBox2);
			}
		}

		[Fact]
		public void SourceSignaturesOfEveryClipAreSavedWithTimeIDs()
		{
			string[] recs;
			// The window is built but never shown, only to find the data folder and file name the
			// fixture's job wrote to.
			using (Form1 f = new Form1()) recs = records(f.dataDir + f.gc.sourceFileName);
			Assert.Contains("Save signatures to", fx.messages);
			string[][] fields = recs.Select(r => r.Split('\t')).ToArray();
			// Every record has 357 tab fields: field 0 the clip's folder with a trailing
			// separator, field 1 its name, field 2 an ID.
			Assert.All(fields, r => Assert.Equal(357, r.Length));
			Assert.All(fields, r => Assert.Equal(fx.sourceDir + Path.DirectorySeparatorChar, r[0]));
			string[] a = fields.Where(r => r[1] == "A.avi").Select(r => r[2]).ToArray();
			string[] b = fields.Where(r => r[1] == "B.avi").Select(r => r[2]).ToArray();
			Assert.Equal(recs.Length, a.Length + b.Length);
			// IDs are the clip name, six digits, then _00; both clips start at 000000.
			Assert.Equal("A_000000_00", a[0]);
			Assert.Equal("B_000000_00", b[0]);
			// A runs 12 seconds and B 8, so A must have more records and B at least eight.
			Assert.True(a.Length > b.Length && b.Length >= 8);
		}

		[Fact]
		public void KeySignaturesAreSavedAndReloaded()
		{
			using (Form1 f = open())
			{
				string[] recs = records(f.dataDir + f.gc.keyFileName);
				// The 5-second key gives five records, keyA_000000_00 to keyA_000004_00.
				Assert.Equal(5, recs.Length);
				Assert.Equal(Enumerable.Range(0, 5).Select(i => "keyA_00000" + i + "_00"), recs.Select(r => r.Split('\t')[2]));
				menu(f, "Load key signatures");
				Assert.Equal(5, f.myLib.N_myKeyList);
				Assert.Equal(fx.keyClip, f.textBox1.Text);
				Assert.Equal("keyA_000004_00", f.myLib.myKeyList[4].getID());
			}
			// The sampled span ends within the clip at every length.
			FingerprintSetting plan = new FingerprintSetting();
			// Every length from 1 to 6000 seconds must be accepted, and start plus count of
			// sampled seconds must not pass it; for length 1 the sum must be at most 1.
			for (int len = 1; len <= 6000; len++)
				Assert.True(plan.setVideoLengthInSecond(len) && plan.getVideoFingerprintStart() + plan.getVideoFingerprintN() <= len, "length " + len);
		}

		[Fact]
		public void SearchLibraryLoadsAddsSavesAndPrints()
		{
			using (Form1 f = open())
			{
				int sources = records(f.dataDir + f.gc.sourceFileName).Length;
				f.buttonLoadLib.PerformClick();
				// The loaded search library has one primary entry per source record.
				Assert.Equal(sources, (int)f.mainMenuToAPI.script.imageLibrary.getPrimaryLibraryLimit());
				// With no source folder chosen, the source list comes from the library.
				Assert.Equal(2, f.gui.imageAbsoultePath.Length);
				Assert.NotNull(f.pictureBox2.Image);

				menu(f, "Load key signatures");
				menu(f, "Add key signatures to the search library");
				// The five key signatures are added to the secondary part of the library.
				Assert.Equal(5, (int)f.mainMenuToAPI.script.imageLibrary.getSecondaryLibraryLimit());
				string saved = Path.Combine(fx.root, "search.txt");
				f.saveFileDialog1.FileName = saved;
				acceptDialogs(1);
				menu(f, "Save search library...");
				// The saved file holds both parts: the source records plus the five keys.
				Assert.Equal(sources + 5, records(saved).Length);

				f.openFileDialog2.FileName = saved;
				acceptDialogs(1);
				menu(f, "Load search library files...");
				Assert.Contains("Library List loaded!", f.richTextBox1.Text);
				// Reloaded from the file, all of them become primary entries.
				Assert.Equal(sources + 5, (int)f.mainMenuToAPI.script.imageLibrary.getPrimaryLibraryLimit());

				menu(f, "Load key library");
				Assert.Contains("Key Library File loaded!", f.richTextBox1.Text);
				menu(f, "Load source library");
				Assert.Contains("Source Library File loaded!", f.richTextBox1.Text);
				menu(f, "Print key library");
				Assert.Contains("keyA_000004_00", f.richTextBox1.Text);
				menu(f, "Print search library");
				Assert.Contains("B_000007_00", f.richTextBox1.Text);
			}
		}

		[Fact]
		public void MatchReportsAndShowsTheKeysSourceFirst()
		{
			using (Form1 f = matched())
			{
				// Key rows of the match report in b1.txt start with a tab and the key ID; field 4
				// of the first must name source A, the clip the key was cut from.
				string[] rows = File.ReadAllLines(f.dataDir + "b1.txt").Where(l => l.StartsWith("\tkeyA")).ToArray();
				Assert.NotEmpty(rows);
				Assert.Equal("A", rows[0].Split('\t')[4]);
				Assert.Equal("A.avi", f.gui.outputImageName[0]);
				// The worker clicked buttonFirstResult: the first result is shown.
				Assert.Equal("A.avi", f.gui.theName_Result);
				Assert.NotNull(f.pictureBox3.Image);
				Assert.Contains("Score: ", f.richTextBox1.Text);
			}
		}

		[Fact]
		public void BrowseAndPlayResults()
		{
			using (Form1 f = matched())
			{
				string[] names = f.gui.outputImageName;
				f.buttonNextResult.PerformClick();
				// 1 % names.Length keeps the index valid with a single result, where Next must
				// stay on index 0.
				Assert.Equal(names[1 % names.Length], f.gui.theName_Result);
				f.buttonPreviousResult.PerformClick();
				Assert.Equal(names[0], f.gui.theName_Result);
				playAndStop(f, f.buttonPlayResult, f.buttonStopResult, f.timer3, f.pictureBox3);
			}
		}

		[Fact]
		public void BatchReportsEveryClipOfTheKeyFolder()
		{
			// A file of the key folder that is no video is skipped.
			File.WriteAllText(Path.Combine(fx.keyDir, "notvideo.avi"), "no video\n");
			using (Form1 f = open())
			{
				openKey(f, fx.keyClip);
				f.buttonLoadLib.PerformClick();
				// Batch runs without runWorker, so b1.txt is read as soon as the click returns.
				f.buttonBatch.PerformClick();
				string[] lines = File.ReadAllLines(f.dataDir + "b1.txt");
				// The first line is the key clip's path; later lines name the matched sources.
				Assert.Equal(fx.keyClip, lines[0]);
				Assert.Contains(lines.Skip(1), l => l.Contains("A.avi"));
				Assert.DoesNotContain(lines, l => l.Contains("notvideo.avi"));
			}
		}

		[Fact]
		public void BatchSetOpensAndLoads()
		{
			// A mirrored key scores between set 0's threshold (60) and set 1's (75) on some frames.
			string key = Path.Combine(fx.root, "mirrored.avi");
			// Cut from A like keyA, then mirrored left to right.
			TestClips.make(key, "movie=" + Path.Combine(fx.sourceDir, "A.avi") + ",trim=start=2,setpts=PTS-STARTPTS,hflip", 5);
			using (Form1 f = open())
			{
				f.buttonLoadLib.PerformClick();
				openKey(f, key);
				// The mirrored key's signatures are computed once before both runs.
				runWorker(f, f.buttonKeySignature);
				int[] hits = new int[2];
				foreach (int set in new[] { 0, 1 })
				{
					// numericUpDown1 picks the batch set that the menu opens and loads; the loaded
					// settings are echoed in the text box.
					f.numericUpDown1.Value = set;
					menu(f, "Open batch set");
					menu(f, "Load batch set");
					Assert.Contains("threshold=" + (set == 0 ? 60 : 75) + "\nuseRelativeScore=1\nBatch load done.", f.richTextBox1.Text);
					runWorker(f, f.buttonMatch);
					// Counts result lines for source A; set 0's lower threshold must let more
					// through.
					hits[set] = f.richTextBox2.Lines.Count(l => l.StartsWith("A_"));
				}
				// At 75 there must be some hits and more at 60, e.g. 4 at 75 needs at least 5 at
				// 60.
				Assert.True(hits[1] > 0 && hits[0] > hits[1], hits[0] + " hits at 60, " + hits[1] + " at 75");
			}
		}

		[Fact]
		public void ImageSignatureShownAndFileCopied()
		{
			string png = Path.Combine(fx.root, "grey.png");
			using (Bitmap b = new Bitmap(64, 48))
			{
				// A uniform grey of 200 on every channel.
				using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(200, 200, 200));
				b.Save(png);
			}
			using (Form1 f = open())
			{
				f.openFileDialog3.FileName = png;
				acceptDialogs(1);
				menu(f, "Signature of an image file...");
				string[] rec = f.richTextBox1.Lines.Single(l => l.Contains("\tgrey.png\t")).Split('\t');
				Assert.Equal(357, rec.Length);
				// Field 7, the first of the 350 attributes after seven leading fields, is the
				// brightness, near 200 for this grey.
				Assert.InRange(int.Parse(rec[7]), 190, 210);

				string copy = Path.Combine(fx.root, "copy.png");
				f.saveFileDialog1.FileName = copy;
				// Copy asks through two dialogs; both are accepted as filled, and the copy must
				// match grey.png byte for byte.
				acceptDialogs(2);
				menu(f, "Copy a file...");
				Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(copy));

				string bad = Path.Combine(fx.root, "bad.png");
				File.WriteAllText(bad, "no image\n");
				f.openFileDialog3.FileName = bad;
				acceptDialogs(1);
				menu(f, "Signature of an image file...");
				// An unreadable image is reported and no record line is written.
				Assert.Contains("Signature of " + bad + " fails!", f.richTextBox1.Text);
				Assert.DoesNotContain(f.richTextBox1.Lines, l => l.Contains("\tbad.png\t"));
			}
		}

		// ---- the rules the jobs rest on ----

		[Fact]
		public void ViewsShowCopiesOfWhatTheJobsWrite()
		{
			using (Form1 f = open())
			{
				openKey(f, fx.keyClip);
				runWorker(f, f.buttonKeySignature);
				// The views may update after the job ends, so the test waits up to 5 seconds for
				// them to match the main controls.
				pumpUntil(() => f.richTextView1.Text == f.richTextBox1.Text && f.textView1.Text == fx.keyClip, 5);
				Assert.Contains("Save signatures to", f.richTextView1.Text);
				Assert.Equal("4", f.toolStripStatusLabel1.Text);
				// The last key frame, copied: the worker disposes its own pictures.
				Assert.NotSame(f.pictureBox1.Image, f.pictureView1.Image);
				// The view holds a different Image object of the same size as the key picture.
				Assert.Equal(f.pictureBox1.Image.Size, f.pictureView1.Image.Size);
			}
		}

		[Fact]
		public void JobsWithoutTheirInputReportAndLeaveTheWindowUsable()
		{
			using (Form1 f = open())
			{
				// With no key opened, Play writes a failure message and leaves the timer off.
				f.buttonPlayKey.PerformClick();
				Assert.False(f.timer1.Enabled);
				Assert.Contains("Video Selection Fail!", f.richTextBox1.Text);
				// Key signatures exist in key.txt, but no search library is loaded.
				runWorker(f, f.buttonMatch);
				Assert.Contains("Dynamic Library not loaded!", f.richTextBox1.Text);
				// With no match run, First result reports that no results exist and leaves the
				// window usable.
				f.buttonFirstResult.PerformClick();
				Assert.Contains("No results available!", f.richTextBox1.Text);
			}
		}
	}
}
