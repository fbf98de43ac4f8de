using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet80.VideoInput80;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// The main window. Each button or menu item runs one job of GUIRelated, MyImageLibrary or
	/// MainMenuToAPI; the key signatures, source signatures and matching run on a worker thread
	/// (ThreadKey, Thread_Signature, ThreadMatching) that writes to the controls directly and locks
	/// the form.
	/// Under Mono a control on the window must not be changed from a second thread: a text box
	/// scrolls through the X server whenever its text grows, and an X call from a worker can hang
	/// both threads; a picture disposed by the worker while the window draws it breaks the
	/// drawing library. So the controls the jobs write (pictureBox1-3, textBox1-2, richTextBox1-2
	/// and the status line) stay off the window. The window shows views, set on the window's
	/// thread only: it copies the text; the pictures are copied by the thread that holds the form,
	/// a worker job while it runs, else the window's thread, and the views take the copies.
	/// </summary>
	public partial class Form1 : Form
	{
		public GlobalConfig gc = new GlobalConfig();
		/// <summary>
		/// The data folder beside the program, ending with a separator; it holds key0.txt and
		/// receives key.txt, the source library and b1.txt.
		/// </summary>
		public string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data") + Path.DirectorySeparatorChar;
		public MainMenuToAPI mainMenuToAPI;
		public GUIRelated gui;
		public MyImageLibrary myLib;
		public VideoInput80 videoKey;
		public VideoInput80 videoSource;
		public VideoInput80 videoResults;
		/// <summary>
		/// Writes the matching report to richTextBox2.
		/// </summary>
		public Helper70 h70b;
		private TextBoxBase[] written;
		private TextBoxBase[] views;
		private volatile bool textChanged = false;
		private string status2 = "";
		private PictureBox[] pictures;
		private PictureBox[] pictureViews;
		private Image[] shownPictures = new Image[3];
		private Image[] copiedPictures = new Image[3];
		private bool[] pictureCopied = new bool[3];

		public Form1()
		{
			// The worker jobs call the form from their own thread.
			Control.CheckForIllegalCrossThreadCalls = false;
			InitializeComponent();
			written = new TextBoxBase[] { richTextBox1, richTextBox2, textBox1, textBox2 };
			views = new TextBoxBase[] { richTextView1, richTextView2, textView1, textView2 };
			pictures = new PictureBox[] { pictureBox1, pictureBox2, pictureBox3 };
			pictureViews = new PictureBox[] { pictureView1, pictureView2, pictureView3 };
			// GUIRelated copies mainMenuToAPI.script in its constructor, so the API comes first.
			mainMenuToAPI = new MainMenuToAPI(this);
			gui = new GUIRelated(this);
			myLib = new MyImageLibrary(this);
			videoKey = new VideoInput80();
			videoSource = new VideoInput80("tmp1");
			videoResults = new VideoInput80("tmp2");
			h70b = new Helper70(richTextBox2);
		}

		/// <summary>
		/// The jobs call Refresh to show their progress. A worker job only copies its new pictures,
		/// which the timer shows; on the window's thread the views take the new text and pictures.
		/// </summary>
		public override void Refresh()
		{
			if (InvokeRequired)
			{
				copyPictures();
				return;
			}
			showText();
			showPictures();
			base.Refresh();
		}

		private void written_TextChanged(object sender, EventArgs e)
		{
			textChanged = true;
		}

		private void viewTimer_Tick(object sender, EventArgs e)
		{
			showText();
			showPictures();
		}

		/// <summary>
		/// Copies changed text into the views, scrolled to its end.
		/// </summary>
		private void showText()
		{
			if (!textChanged) return;
			textChanged = false;
			try
			{
				for (int i = 0; i < written.Length; i++)
				{
					string s = written[i].Text;
					if (s == views[i].Text) continue;
					views[i].Text = s;
					views[i].SelectionStart = s.Length;
					views[i].ScrollToCaret();
				}
				toolStripStatusLabel1.Text = status2;
			}
			catch (Exception)
			{
				// Read while a worker was writing: the next tick reads again.
				textChanged = true;
			}
		}

		/// <summary>
		/// Appends to the message pane.
		/// </summary>
		public void appendText(string s)
		{
			richTextBox1.AppendText(s);
		}

		/// <summary>
		/// Appends to the report pane.
		/// </summary>
		public void appendText2(string s)
		{
			richTextBox2.AppendText(s);
		}

		/// <summary>
		/// Replaces the text of the message pane.
		/// </summary>
		public void setText(string s)
		{
			richTextBox1.Text = s;
		}

		/// <summary>
		/// Shows a progress value in the status line.
		/// </summary>
		public void setStatus2(string s)
		{
			status2 = s;
			textChanged = true;
		}

		/// <summary>
		/// On the window's thread: the views take the pictures copied since the last call.
		/// </summary>
		private void showPictures()
		{
			copyPictures();
			lock (copiedPictures)
			{
				for (int i = 0; i < pictureViews.Length; i++)
				{
					if (!pictureCopied[i]) continue;
					pictureCopied[i] = false;
					pictureViews[i].Image = copiedPictures[i];
				}
			}
		}

		/// <summary>
		/// Copies each picture that changed for the views, when this thread holds the form.
		/// </summary>
		private void copyPictures()
		{
			if (!Monitor.TryEnter(this)) return;
			try
			{
				for (int i = 0; i < pictures.Length; i++)
				{
					Image image = pictures[i].Image;
					if (image == shownPictures[i]) continue;
					shownPictures[i] = image;
					Image copy = (image == null) ? null : new Bitmap(image);
					lock (copiedPictures)
					{
						copiedPictures[i] = copy;
						pictureCopied[i] = true;
					}
				}
			}
			catch (ArgumentException)
			{
				// A picture disposed and not yet replaced is skipped.
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Runs a job's start method on a background thread, so closing the window ends it.
		/// </summary>
		private void startWorker(ParameterizedThreadStart job)
		{
			Thread t = new Thread(job);
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// The players only set flags; the timers follow them.
		/// </summary>
		private void copyTimers()
		{
			timer1.Enabled = gui.f_timer1_Enabled;
			timer2.Enabled = gui.f_timer2_Enabled;
			timer3.Enabled = gui.f_timer3_Enabled;
		}

		private void appendResult(string job, bool done)
		{
			appendText(job + (done ? " done.\n" : " fails!\n"));
		}

		#region Key
		/// <summary>
		/// The dialogs open in the current directory, which the key dialog moves to the key's
		/// folder (Mono's dialogs otherwise start on a desktop folder that may not exist).
		/// </summary>
		private void openKey_Click(object sender, EventArgs e)
		{
			openFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
			gui.Button_Key();
		}

		/// <summary>
		/// The key dialog makes the chosen file's folder the current directory, as the Windows
		/// dialog does, before Button_Key reads it as the key folder of the batch.
		/// </summary>
		private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
		{
			Directory.SetCurrentDirectory(Path.GetDirectoryName(openFileDialog1.FileName));
		}

		private void playKey_Click(object sender, EventArgs e)
		{
			gui.Button_PlayKey();
			copyTimers();
		}

		private void stopKey_Click(object sender, EventArgs e)
		{
			gui.Button_StopKey();
			copyTimers();
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			gui.next_Key_Image();
		}

		private void keySignature_Click(object sender, EventArgs e)
		{
			startWorker(new ThreadKey(this).start);
		}

		private void keySignatureStep_Click(object sender, EventArgs e)
		{
			myLib.add_Key();
		}

		private void keySignatureVariation_Click(object sender, EventArgs e)
		{
			myLib.add_Key_variation();
		}

		private void loadKey_Click(object sender, EventArgs e)
		{
			myLib.loadKey();
		}
		#endregion

		#region Source
		private void sourceFolder_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog1.SelectedPath == "") folderBrowserDialog1.SelectedPath = Directory.GetCurrentDirectory();
			gui.Button_SearachSource(gui.iMode);
		}

		private void firstSource_Click(object sender, EventArgs e)
		{
			gui.Button_First_source(true);
		}

		private void nextSource_Click(object sender, EventArgs e)
		{
			gui.Button_Next_source();
		}

		private void previousSource_Click(object sender, EventArgs e)
		{
			gui.Button_Previous_source();
		}

		private void playSource_Click(object sender, EventArgs e)
		{
			gui.Button_PlaySource();
			copyTimers();
		}

		private void stopSource_Click(object sender, EventArgs e)
		{
			gui.Button_StopSource();
			copyTimers();
		}

		private void timer2_Tick(object sender, EventArgs e)
		{
			gui.next_Source_Image();
		}

		private void sourceSignature_Click(object sender, EventArgs e)
		{
			startWorker(new Thread_Signature(this).start);
		}

		private void sourceSignatureVariation_Click(object sender, EventArgs e)
		{
			gui.Button_SourceSignature_variation();
		}

		private void sourceSignatureCurrent_Click(object sender, EventArgs e)
		{
			gui.Button_SourceSignature_current();
		}
		#endregion

		#region Library
		private void loadLib_Click(object sender, EventArgs e)
		{
			mainMenuToAPI.library_loadLib(dataDir + gc.sourceFileName);
		}

		private void loadLibList_Click(object sender, EventArgs e)
		{
			openFileDialog2.InitialDirectory = dataDir;
			if (openFileDialog2.ShowDialog() != DialogResult.OK) return;
			mainMenuToAPI.library_loadLibList(openFileDialog2.FileNames);
		}

		private void loadLibKey_Click(object sender, EventArgs e)
		{
			mainMenuToAPI.library_loadLibKey(dataDir + gc.keyFileName);
		}

		private void loadLibSource_Click(object sender, EventArgs e)
		{
			mainMenuToAPI.library_loadLibSource(dataDir + gc.sourceFileName);
		}

		private void libraryAdd_Click(object sender, EventArgs e)
		{
			mainMenuToAPI.library_add();
		}

		private void libraryBackup_Click(object sender, EventArgs e)
		{
			saveFileDialog1.Title = "Save search library";
			saveFileDialog1.InitialDirectory = dataDir;
			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			appendResult("Save " + saveFileDialog1.FileName, mainMenuToAPI.library_backup(saveFileDialog1.FileName));
		}

		private void printLibSource_Click(object sender, EventArgs e)
		{
			mainMenuToAPI.library_printLibSource();
		}

		private void printLibKey_Click(object sender, EventArgs e)
		{
			mainMenuToAPI.library_printLibKey();
		}
		#endregion

		#region Match and results
		private void match_Click(object sender, EventArgs e)
		{
			startWorker(new ThreadMatching(this).start);
		}

		private void firstResult_Click(object sender, EventArgs e)
		{
			gui.Button_First_Results(true);
		}

		private void nextResult_Click(object sender, EventArgs e)
		{
			gui.Button_Next_Results(true);
		}

		private void previousResult_Click(object sender, EventArgs e)
		{
			gui.Button_Previous_Results(true);
		}

		private void playResult_Click(object sender, EventArgs e)
		{
			gui.Button_PlayResults();
			copyTimers();
		}

		private void stopResult_Click(object sender, EventArgs e)
		{
			gui.Button_StopResults();
			copyTimers();
		}

		private void timer3_Tick(object sender, EventArgs e)
		{
			gui.next_Result_Image();
		}
		#endregion

		#region Batch
		private void batch_Click(object sender, EventArgs e)
		{
			gui.keySource0();
		}

		private void batchOpen_Click(object sender, EventArgs e)
		{
			int i = (int)numericUpDown1.Value;
			appendResult("Batch open " + i, mainMenuToAPI.batch_Open(i));
		}

		private void batchLoad_Click(object sender, EventArgs e)
		{
			// The script takes the loaded set only when the SDK accepts its values.
			bool done = mainMenuToAPI.batch_Load()
				&& mainMenuToAPI.script.tranAppletPara == mainMenuToAPI.script.batch.getParameter();
			if (done) appendText(mainMenuToAPI.script.tranAppletPara.toString());
			appendResult("Batch load", done);
		}
		#endregion

		#region Signature
		private void imageSignature_Click(object sender, EventArgs e)
		{
			openFileDialog3.Title = "Image file";
			openFileDialog3.InitialDirectory = Directory.GetCurrentDirectory();
			if (openFileDialog3.ShowDialog() != DialogResult.OK) return;
			if (mainMenuToAPI.signature_Key_Signature(openFileDialog3.FileName, 0, 0, 0, 0)
				&& mainMenuToAPI.script.imageSignature.getStatus() == 1)
				appendText(mainMenuToAPI.script.imageSignature.toString() + "\n");
			else
				appendText("Signature of " + openFileDialog3.FileName + " fails!\n");
		}

		private void copyFile_Click(object sender, EventArgs e)
		{
			openFileDialog3.Title = "Copy from";
			openFileDialog3.InitialDirectory = Directory.GetCurrentDirectory();
			if (openFileDialog3.ShowDialog() != DialogResult.OK) return;
			saveFileDialog1.Title = "Copy to";
			saveFileDialog1.InitialDirectory = Path.GetDirectoryName(openFileDialog3.FileName);
			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			mainMenuToAPI.signature_CopyFile(openFileDialog3.FileName, saveFileDialog1.FileName);
		}
		#endregion
	}
}
