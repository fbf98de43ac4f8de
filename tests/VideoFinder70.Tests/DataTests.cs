/*
 * xUnit tests of the data side without images. They cover library files written by backup and read
 * back by load, loading rules and limits, numeric sorting of results, wrap-round of ImageList70,
 * regrouping frame hits into per-video entries, the video report steps, and refusal of a parameter
 * set. Signatures are built by hand from a fixed number pattern, and each test writes into its own
 * fresh temporary folder, so runs share no files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ImageList70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.EntryPoint70;
using Peldador.TransApplet70.TransAppletParameters70;
using Peldador.VideoFinder70;

namespace VideoFinder70.Tests
{
	public class DataTests
	{
		/// <summary>
		/// The data folder next to the test binaries, which supplies the empty seed library
		/// key0.txt.
		/// </summary>
		static string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data") + Path.DirectorySeparatorChar;

		static string tempDir()
		{
			// A GUID in the name gives each call a new, empty folder; the trailing separator lets
			// callers append file names directly.
			string d = Path.Combine(Path.GetTempPath(), "vf70data_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d + Path.DirectorySeparatorChar;
		}

		static ImageSignature signature(string dir, string name, string id, int seed)
		{
			ImageSignature s = new ImageSignature();
			int[] a = new int[350];
			// Value i is (seed * 31 + i * 7) % 256, e.g. seed 1 gives 31, 38, 45, …, so each seed
			// yields distinct data for the record comparisons.
			for (int i = 0; i < a.Length; i++) a[i] = (seed * 31 + i * 7) % 256;
			s.setSignature(a);
			s.setImagePath(dir); s.setImageName(name); s.setID(id);
			// X is set to the seed so records can be told apart by region as well as by data.
			s.setImageX("" + seed); s.setImageY("2"); s.setImageW("30"); s.setImageH("40");
			// Status 1 marks the signature as computed; the library refuses one with status -1.
			s.setStatus(1);
			return s;
		}

		[Fact]
		public void LibrarySavedByBackupLoadsBackEveryRecord()
		{
			string d = tempDir();
			ImageSignature[] sigs = {
				signature("/videos/a/", "a.avi", "a_000001_00", 1),
				signature("/videos/a/", "a.avi", "a_000002_50", 2),
				signature("C:\\clips\\", "b.mpg", "b_000000_00", 3) };

			// As the program builds a key library: the empty seed file, then added signatures.
			ImageLibrary keyLib = new ImageLibrary(null);
			Assert.True(keyLib.load(dataDir + "key0.txt"));
			keyLib.clear();
			Assert.True(keyLib.addSignature(sigs[0]));
			Assert.True(keyLib.addSignature(sigs[1]));
			Assert.True(keyLib.backup(d + "key.txt"));

			// Loaded as the search library, one more added, and all of it saved again.
			ImageLibrary lib = new ImageLibrary(null);
			Assert.True(lib.load(d + "key.txt"));
			Assert.True(lib.addSignature(sigs[2]));
			// The two records read from the file count as primary and the one added after the load
			// as secondary.
			Assert.Equal(2, lib.getPrimaryLibraryLimit());
			Assert.Equal(1, lib.getSecondaryLibraryLimit());
			Assert.True(lib.backup(d + "lib.txt"));
			Assert.StartsWith("3\r\n357\r\n", File.ReadAllText(d + "lib.txt"));

			ImageLibrary back = new ImageLibrary(null);
			Assert.True(back.load(d + "lib.txt"));
			SignatureList list = back.getList();
			Assert.Equal(3, list.getN());
			list.Reset();
			// Records come back in saved order, loaded ones before the added one, so k indexes
			// sigs directly.
			int k = 0;
			while (!list.EndOfList())
			{
				abmBioLayerBioTemplate t = list.CurrentItem();
				Assert.Equal(sigs[k].getImagePath(), t.getDir());
				Assert.Equal(sigs[k].getImageName(), t.getFileName());
				Assert.Equal(sigs[k].getID(), t.getID());
				Assert.Equal(new[] { sigs[k].getImageX(), "2", "30", "40" },
					new[] { t.getImageX(), t.getImageY(), t.getImageW(), t.getImageH() });
				Assert.Equal(sigs[k].getSignatureAttributes(), t.getData());
				list.Advance();
				k++;
			}
			Assert.Equal(3, k);
			// Once the list has reached its end, CurrentItem gives null rather than the last
			// record.
			Assert.Null(list.CurrentItem());
		}

		[Fact]
		public void LoadReadsRecordsToTheEndAndRefusesMissingOrBadFiles()
		{
			string d = tempDir();
			ImageLibrary lib = new ImageLibrary(null);
			ImageSignature s = signature("/v/", "c.avi", "c_000001_00", 4);
			// Line 1 counts more images than the records that follow.
			File.WriteAllText(d + "one.txt", "5\r\n357\r\n" + s.toString() + "\r\n");
			Assert.True(lib.load(d + "one.txt"));
			Assert.Equal(1, lib.getList().getN());

			// The last data field, "x13", is not a number, so this file is refused.
			File.WriteAllText(d + "bad.txt", "1\r\n357\r\n/v/\tc.avi\tc\t0\t0\t0\t0\t12\tx13\r\n");
			Assert.False(lib.load(d + "bad.txt"));
			Assert.False(lib.load(d + "missing.txt"));
			// One missing file makes the whole list load fail; the primary count of 1 shows the
			// readable file's record is still held.
			Assert.False(lib.loadLibraryList(new[] { d + "one.txt", d + "missing.txt" }));
			Assert.Equal(1, lib.getPrimaryLibraryLimit());

			// A load replaces what was loaded and added before.
			Assert.True(lib.addSignature(s));
			// Loading one file twice keeps both copies as primary records (2), and the signature
			// added before is dropped (secondary 0).
			Assert.True(lib.loadLibraryList(new[] { d + "one.txt", d + "one.txt" }));
			Assert.Equal(2, lib.getPrimaryLibraryLimit());
			Assert.Equal(0, lib.getSecondaryLibraryLimit());
		}

		[Fact]
		public void LibraryRefusesASignatureThatWasNotComputed()
		{
			ImageLibrary lib = new ImageLibrary(null);
			ImageSignature s = signature("/v/", "c.avi", "c", 1);
			s.setStatus(-1);
			// A default ImageSignature, with no data and no status set, is refused as well.
			Assert.False(lib.addSignature(s));
			Assert.False(lib.addSignature(new ImageSignature()));
			Assert.Equal(0, lib.getSecondaryLibraryLimit());
		}

		static Results_1N results(params string[] scores)
		{
			// One entry per score, with ID, name and key name ("id", "n", "key" + score) tied to
			// the score so reordering can be traced.
			Results_1N r = new Results_1N();
			foreach (string s in scores)
			{
				r.addImageID("id" + s); r.addImageName("n" + s); r.addImagePath("/p/"); r.addScore(s);
				r.addX("0"); r.addY("0"); r.addW("0"); r.addH("0"); r.addS("key" + s);
			}
			return r;
		}

		[Fact]
		public void SortOrdersScoresAsNumbersBestFirst()
		{
			// As strings the order would be 95, 9, 100; numerically it is 100, 95, 9, and the IDs
			// and key names move with their scores.
			Results_1N r = results("9", "100", "95").sort();
			Assert.Equal(new[] { "100", "95", "9" }, r.getScore());
			Assert.Equal(new[] { "id100", "id95", "id9" }, r.getImageID());
			Assert.Equal("key95", r.getS(1));
			Assert.StartsWith("ID\tName\tPath\tScore\tX\tY\tW\tH\r\nid100\tn100\t/p/\t100\t0\t0\t0\t0\r\n",
				r.toStringTextFile());
		}

		[Fact]
		public void ImageListWrapsRoundAtBothEnds()
		{
			// The list starts with no items, so its status is false until setList is given a
			// non-empty array.
			ImageList70 l = new ImageList70();
			Assert.False(l.getStatus());
			l.setList(new[] { "a", "b", "c" });
			Assert.True(l.getStatus());
			Assert.Equal(new[] { "a", "b", "c", "a" }, new[] { l.getFirst(), l.getNext(), l.getNext(), l.getNext() });
			// getFirst resets the position to "a", and stepping back from there wraps to the last
			// item, "c".
			Assert.Equal(new[] { "a", "c", "b" }, new[] { l.getFirst(), l.getPrevious(), l.getPrevious() });
			l.setList(new string[0]);
			Assert.False(l.getStatus());
			l.setList(null);
			Assert.False(l.getStatus());
		}

		[Fact]
		public void FrameHitsOfTwoVideosBecomeTwoEntries()
		{
			// The two /v/ a.avi hits add up to one entry, 40 + 70 = 110. The /w/ a.avi hit has
			// another path, so it makes its own entry.
			string[,] hits = { { "/v/", "a.avi", "a_000001_00", "40" }, { "/v/", "b.avi", "b_000003_00", "90" },
				{ "/v/", "a.avi", "a_000002_00", "70" }, { "/w/", "a.avi", "a_000001_00", "5" } };
			// Capacity equals the number of hits, the most entries there can be if no video
			// repeats.
			VideoMatchingResults_1N v = new VideoMatchingResults_1N(hits.GetLength(0), new Helper70(null));
			// One element is reused for every insert; insertElement copies its fields into a new
			// entry, so later changes don't reach stored ones.
			TheElement e = new TheElement();
			for (int i = 0; i < hits.GetLength(0); i++)
			{
				e.thePath = hits[i, 0]; e.theName = hits[i, 1]; e.theID = hits[i, 2]; e.theScore = hits[i, 3];
				Assert.True(v.insertElement(e));
			}
			Assert.Equal(3, v.getN());
			// The merged entry keeps the ID of its first hit, a_000001_00, not that of the later
			// one.
			Assert.Equal(new[] { "a.avi", "110", "a_000001_00" },
				new[] { v.getElement(0).theName, v.getElement(0).theScore, v.getElement(0).theID });
			Assert.Equal(new[] { "b.avi", "90" }, new[] { v.getElement(1).theName, v.getElement(1).theScore });
			Assert.Equal(new[] { "/w/", "5" }, new[] { v.getElement(2).thePath, v.getElement(2).theScore });
		}

		static Results_1N frameHits(string[,] hits)
		{
			// Each hit stores the key frame's ID as S and the matched frame's ID as the image ID;
			// all hits belong to the one video m.avi in /v/.
			Results_1N r = new Results_1N();
			for (int i = 0; i < hits.GetLength(0); i++)
			{
				r.addS(hits[i, 0]); r.addImageID(hits[i, 1]); r.addScore(hits[i, 2]);
				r.addImageName("m.avi"); r.addImagePath("/v/");
			}
			return r;
		}

		[Fact]
		public void ReportRowsTakeTheMatchsOwnTimesAndFailuresAreCodes()
		{
			VideoMatchingAnalysis vma = new VideoMatchingAnalysis(new Helper70(null));
			Assert.Equal(0, vma.start(frameHits(new[,] { { "k_000001_00", "m_000005_50", "90" }, { "k_000002_00", "m_000006_50", "80" } })));
			// Row 3 holds key k, the times 1 and 2 taken from the two key IDs, video m, match time
			// 5.5 from m_000005_50, 2 matches, their total 170 (90 + 80) and mean 85.
			Assert.Equal("\tk\t1\t2\tm\t5.5\t2\t170\t85", vma.toString().Split('\n')[2]);
			// Key names without two underscores: the report step fails and says so.
			Assert.NotEqual(0, vma.start(frameHits(new[,] { { "k1", "m_000005_50", "90" }, { "k2", "m_000006_50", "80" } })));

			// A region number without entries gives no row.
			SingleKey sk = new SingleKey(new Helper70(null));
			sk.setData(2, "", new[] { "k_000001_00", "k_000003_00" }, new[] { "m_000001_00", "n_000003_00" }, new[] { 1, 3 }, new[] { 90, 80 });
			Assert.True(sk.start());
			Assert.Equal(2, sk.toString().Split('\n').Length - 1);

			// Frames of one region are found as region 1.
			SingleKeyFrame skf = new SingleKeyFrame(new Helper70(null));
			skf.setData(2, "k", new[] { "m_000010_00", "m_000011_00" }, new[] { 80, 90 });
			Assert.True(skf.setUp_getN());
			// The first-best frame is the one scoring 90, although it was given second.
			Assert.Equal(new object[] { "m_000011_00", 90 }, new object[] { skf.get_NMaxMatchString(1), skf.get_NMaxScoreInt(1) });
		}

		[Fact]
		public void BatchSetWithARefusedSignatureFilterIsNotTaken()
		{
			RichTextBox box = new RichTextBox();
			EntryPoint70 ep = new EntryPoint70(box);
			TransAppletParameters70 p = new TransAppletParameters70();
			Assert.True(p.setParameter("signatureFilter", "1"));
			Assert.True(p.setParameter("threshold", "10"));
			// The whole set is refused: the property reads back null, and the threshold from the
			// same set (10) is not applied either, so the engine keeps 75.
			ep.tranAppletPara = p;
			Assert.Null(ep.tranAppletPara);
			Assert.Equal(75, ep.neuralFilter.me.getThreshold());
			Assert.Contains("Signature filter 1 is refused", box.Text);
		}
	}
}
