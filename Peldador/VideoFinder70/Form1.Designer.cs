using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.VideoFinder70
{
	partial class Form1
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases the timers and dialogs with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Menus for every job, a button row for the usual run (key, source, signatures, library,
		/// match, results, batch), the key, source and result pictures, the key path, the source
		/// folder, the messages (richTextBox1) and the report (richTextBox2).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			// menus
			this.menuStrip1 = new MenuStrip();
			this.keyMenu = new ToolStripMenuItem("&Key");
			this.sourceMenu = new ToolStripMenuItem("&Source");
			this.libraryMenu = new ToolStripMenuItem("&Library");
			this.matchMenu = new ToolStripMenuItem("&Match");
			this.batchMenu = new ToolStripMenuItem("&Batch");
			this.signatureMenu = new ToolStripMenuItem("Si&gnature");

			this.keyMenu.DropDownItems.Add("Open key video...", null, new EventHandler(this.openKey_Click));
			this.keyMenu.DropDownItems.Add("Play key", null, new EventHandler(this.playKey_Click));
			this.keyMenu.DropDownItems.Add("Stop key", null, new EventHandler(this.stopKey_Click));
			this.keyMenu.DropDownItems.Add(new ToolStripSeparator());
			this.keyMenu.DropDownItems.Add("Key signatures", null, new EventHandler(this.keySignature_Click));
			this.keyMenu.DropDownItems.Add("Key signatures at the player step", null, new EventHandler(this.keySignatureStep_Click));
			this.keyMenu.DropDownItems.Add("Key signatures, start to end", null, new EventHandler(this.keySignatureVariation_Click));
			this.keyMenu.DropDownItems.Add("Load key signatures", null, new EventHandler(this.loadKey_Click));

			this.sourceMenu.DropDownItems.Add("Choose source folder...", null, new EventHandler(this.sourceFolder_Click));
			this.sourceMenu.DropDownItems.Add("First source", null, new EventHandler(this.firstSource_Click));
			this.sourceMenu.DropDownItems.Add("Next source", null, new EventHandler(this.nextSource_Click));
			this.sourceMenu.DropDownItems.Add("Previous source", null, new EventHandler(this.previousSource_Click));
			this.sourceMenu.DropDownItems.Add("Play source", null, new EventHandler(this.playSource_Click));
			this.sourceMenu.DropDownItems.Add("Stop source", null, new EventHandler(this.stopSource_Click));
			this.sourceMenu.DropDownItems.Add(new ToolStripSeparator());
			this.sourceMenu.DropDownItems.Add("Source signatures", null, new EventHandler(this.sourceSignature_Click));
			this.sourceMenu.DropDownItems.Add("Source signatures, start to end", null, new EventHandler(this.sourceSignatureVariation_Click));
			this.sourceMenu.DropDownItems.Add("Source signatures of the current clip", null, new EventHandler(this.sourceSignatureCurrent_Click));

			this.libraryMenu.DropDownItems.Add("Load search library", null, new EventHandler(this.loadLib_Click));
			this.libraryMenu.DropDownItems.Add("Load search library files...", null, new EventHandler(this.loadLibList_Click));
			this.libraryMenu.DropDownItems.Add("Load key library", null, new EventHandler(this.loadLibKey_Click));
			this.libraryMenu.DropDownItems.Add("Load source library", null, new EventHandler(this.loadLibSource_Click));
			this.libraryMenu.DropDownItems.Add("Add key signatures to the search library", null, new EventHandler(this.libraryAdd_Click));
			this.libraryMenu.DropDownItems.Add("Save search library...", null, new EventHandler(this.libraryBackup_Click));
			this.libraryMenu.DropDownItems.Add("Print search library", null, new EventHandler(this.printLibSource_Click));
			this.libraryMenu.DropDownItems.Add("Print key library", null, new EventHandler(this.printLibKey_Click));

			this.matchMenu.DropDownItems.Add("Match key", null, new EventHandler(this.match_Click));
			this.matchMenu.DropDownItems.Add("First result", null, new EventHandler(this.firstResult_Click));
			this.matchMenu.DropDownItems.Add("Next result", null, new EventHandler(this.nextResult_Click));
			this.matchMenu.DropDownItems.Add("Previous result", null, new EventHandler(this.previousResult_Click));
			this.matchMenu.DropDownItems.Add("Play result", null, new EventHandler(this.playResult_Click));
			this.matchMenu.DropDownItems.Add("Stop result", null, new EventHandler(this.stopResult_Click));

			this.batchMenu.DropDownItems.Add("Batch the key video's folder", null, new EventHandler(this.batch_Click));
			this.batchMenu.DropDownItems.Add("Open batch set", null, new EventHandler(this.batchOpen_Click));
			this.batchMenu.DropDownItems.Add("Load batch set", null, new EventHandler(this.batchLoad_Click));

			this.signatureMenu.DropDownItems.Add("Signature of an image file...", null, new EventHandler(this.imageSignature_Click));
			this.signatureMenu.DropDownItems.Add("Copy a file...", null, new EventHandler(this.copyFile_Click));

			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.keyMenu, this.sourceMenu, this.libraryMenu, this.matchMenu, this.batchMenu, this.signatureMenu });

			// button rows
			this.buttonKey = newButton("Open Key", 10, 30, this.openKey_Click);
			this.buttonPlayKey = newButton("Play Key", 110, 30, this.playKey_Click);
			this.buttonStopKey = newButton("Stop Key", 210, 30, this.stopKey_Click);
			this.buttonKeySignature = newButton("Key Signatures", 310, 30, this.keySignature_Click);
			this.buttonSource = newButton("Source Folder", 410, 30, this.sourceFolder_Click);
			this.buttonFirstSource = newButton("First Source", 510, 30, this.firstSource_Click);
			this.buttonNextSource = newButton("Next Source", 610, 30, this.nextSource_Click);
			this.buttonPreviousSource = newButton("Prev. Source", 710, 30, this.previousSource_Click);
			this.buttonPlaySource = newButton("Play Source", 810, 30, this.playSource_Click);
			this.buttonStopSource = newButton("Stop Source", 910, 30, this.stopSource_Click);

			this.buttonSourceSignature = newButton("Source Signat.", 10, 62, this.sourceSignature_Click);
			this.buttonLoadLib = newButton("Load Library", 110, 62, this.loadLib_Click);
			this.buttonMatch = newButton("Match", 210, 62, this.match_Click);
			// buttonFirstResult shows the first result; the matching job clicks it, so it stays visible
			// and enabled.
			this.buttonFirstResult = newButton("First Result", 310, 62, this.firstResult_Click);
			this.buttonNextResult = newButton("Next Result", 410, 62, this.nextResult_Click);
			this.buttonPreviousResult = newButton("Prev. Result", 510, 62, this.previousResult_Click);
			this.buttonPlayResult = newButton("Play Result", 610, 62, this.playResult_Click);
			this.buttonStopResult = newButton("Stop Result", 710, 62, this.stopResult_Click);
			this.buttonBatch = newButton("Batch", 810, 62, this.batch_Click);

			this.label4 = newLabel("Batch set", 910, 68);
			this.numericUpDown1 = new NumericUpDown();
			this.numericUpDown1.Location = new Point(965, 64);
			this.numericUpDown1.Size = new Size(45, 20);
			this.numericUpDown1.Minimum = 0;
			this.numericUpDown1.Maximum = 99;

			// The jobs write to these seven, also from a worker thread; they stay off the window
			// and the views below show copies (see Form1).
			this.pictureBox1 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.pictureBox3 = new PictureBox();
			this.textBox1 = new TextBox();
			this.textBox2 = new TextBox();
			this.richTextBox1 = new RichTextBox();
			this.richTextBox2 = new RichTextBox();
			this.textBox1.TextChanged += new EventHandler(this.written_TextChanged);
			this.textBox2.TextChanged += new EventHandler(this.written_TextChanged);
			this.richTextBox1.TextChanged += new EventHandler(this.written_TextChanged);
			this.richTextBox2.TextChanged += new EventHandler(this.written_TextChanged);

			// key, source and result pictures
			this.label1 = newLabel("Key", 10, 96);
			this.label2 = newLabel("Source", 345, 96);
			this.label3 = newLabel("Result", 680, 96);
			this.pictureView1 = newPictureBox(10, 114);
			this.pictureView2 = newPictureBox(345, 114);
			this.pictureView3 = newPictureBox(680, 114);

			// key path and source folder
			this.textView1 = newTextView(new TextBox(), 10, 370, 325, 20);
			this.textView2 = newTextView(new TextBox(), 345, 370, 325, 20);

			// messages and report
			this.richTextView1 = newTextView(new RichTextBox(), 10, 398, 495, 300);
			this.richTextView2 = newTextView(new RichTextBox(), 515, 398, 495, 300);

			this.statusStrip1 = new StatusStrip();
			this.toolStripStatusLabel1 = new ToolStripStatusLabel("");
			this.statusStrip1.Items.Add(this.toolStripStatusLabel1);

			// dialogs and timers
			this.openFileDialog1 = new OpenFileDialog();
			this.openFileDialog1.Title = "Key video";
			this.openFileDialog1.Filter = "Video files|*.avi;*.mpg;*.mpeg;*.mov;*.wmv|All files|*.*";
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
			this.openFileDialog2 = new OpenFileDialog();
			this.openFileDialog2.Title = "Library files";
			this.openFileDialog2.Filter = "Library files|*.txt|All files|*.*";
			this.openFileDialog2.Multiselect = true;
			this.openFileDialog3 = new OpenFileDialog();
			this.openFileDialog3.Filter = "All files|*.*";
			this.saveFileDialog1 = new SaveFileDialog();
			this.folderBrowserDialog1 = new FolderBrowserDialog();
			this.folderBrowserDialog1.Description = "Source folder";

			this.timer1 = new Timer(this.components);
			this.timer1.Interval = 500;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			this.timer2 = new Timer(this.components);
			this.timer2.Interval = 500;
			this.timer2.Tick += new EventHandler(this.timer2_Tick);
			this.timer3 = new Timer(this.components);
			this.timer3.Interval = 500;
			this.timer3.Tick += new EventHandler(this.timer3_Tick);
			this.viewTimer = new Timer(this.components);
			this.viewTimer.Interval = 200;
			this.viewTimer.Tick += new EventHandler(this.viewTimer_Tick);
			this.viewTimer.Enabled = true;

			// form
			this.ClientSize = new Size(1020, 730);
			this.Controls.AddRange(new Control[] {
				this.buttonKey, this.buttonPlayKey, this.buttonStopKey, this.buttonKeySignature,
				this.buttonSource, this.buttonFirstSource, this.buttonNextSource, this.buttonPreviousSource,
				this.buttonPlaySource, this.buttonStopSource,
				this.buttonSourceSignature, this.buttonLoadLib, this.buttonMatch, this.buttonFirstResult,
				this.buttonNextResult, this.buttonPreviousResult, this.buttonPlayResult, this.buttonStopResult,
				this.buttonBatch, this.label4, this.numericUpDown1,
				this.label1, this.label2, this.label3, this.pictureView1, this.pictureView2, this.pictureView3,
				this.textView1, this.textView2, this.richTextView1, this.richTextView2,
				this.statusStrip1, this.menuStrip1 });
			this.MainMenuStrip = this.menuStrip1;
			this.Text = "VideoFinder70";
		}

		private Button newButton(string text, int x, int y, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Location = new Point(x, y);
			b.Size = new Size(98, 28);
			b.Click += click;
			return b;
		}

		private Label newLabel(string text, int x, int y)
		{
			Label l = new Label();
			l.Text = text;
			l.Location = new Point(x, y);
			l.AutoSize = true;
			return l;
		}

		private TextBoxBase newTextView(TextBoxBase t, int x, int y, int w, int h)
		{
			t.Location = new Point(x, y);
			t.Size = new Size(w, h);
			t.ReadOnly = true;
			return t;
		}

		private PictureBox newPictureBox(int x, int y)
		{
			PictureBox p = new PictureBox();
			p.Location = new Point(x, y);
			p.Size = new Size(325, 250);
			p.SizeMode = PictureBoxSizeMode.Zoom;
			p.BorderStyle = BorderStyle.FixedSingle;
			return p;
		}

		public MenuStrip menuStrip1;
		public ToolStripMenuItem keyMenu;
		public ToolStripMenuItem sourceMenu;
		public ToolStripMenuItem libraryMenu;
		public ToolStripMenuItem matchMenu;
		public ToolStripMenuItem batchMenu;
		public ToolStripMenuItem signatureMenu;

		public Button buttonKey;
		public Button buttonPlayKey;
		public Button buttonStopKey;
		public Button buttonKeySignature;
		public Button buttonSource;
		public Button buttonFirstSource;
		public Button buttonNextSource;
		public Button buttonPreviousSource;
		public Button buttonPlaySource;
		public Button buttonStopSource;
		public Button buttonSourceSignature;
		public Button buttonLoadLib;
		public Button buttonMatch;
		public Button buttonFirstResult;
		public Button buttonNextResult;
		public Button buttonPreviousResult;
		public Button buttonPlayResult;
		public Button buttonStopResult;
		public Button buttonBatch;
		public NumericUpDown numericUpDown1;

		public Label label1;
		public Label label2;
		public Label label3;
		public Label label4;
		public PictureBox pictureBox1;
		public PictureBox pictureBox2;
		public PictureBox pictureBox3;
		public TextBox textBox1;
		public TextBox textBox2;
		public RichTextBox richTextBox1;
		public RichTextBox richTextBox2;
		public PictureBox pictureView1;
		public PictureBox pictureView2;
		public PictureBox pictureView3;
		public TextBoxBase textView1;
		public TextBoxBase textView2;
		public TextBoxBase richTextView1;
		public TextBoxBase richTextView2;
		public StatusStrip statusStrip1;
		public ToolStripStatusLabel toolStripStatusLabel1;

		public OpenFileDialog openFileDialog1;
		public OpenFileDialog openFileDialog2;
		public OpenFileDialog openFileDialog3;
		public SaveFileDialog saveFileDialog1;
		public FolderBrowserDialog folderBrowserDialog1;
		public Timer timer1;
		public Timer timer2;
		public Timer timer3;
		public Timer viewTimer;
	}
}
