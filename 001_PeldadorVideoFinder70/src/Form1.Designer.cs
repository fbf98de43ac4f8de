using System;
using System.Windows.Forms;

namespace Peldador.VideoFinder70
{
	partial class Form1
	{
		public RichTextBox richTextBox1;
		public RichTextBox richTextBox2;
		public TextBox textBox1;
		public TextBox textBox2;
		public PictureBox pictureBox1;
		public PictureBox pictureBox2;
		public PictureBox pictureBox3;
		public OpenFileDialog openFileDialog1;
		public FolderBrowserDialog folderBrowserDialog1;
		public Button button13;
	}
}
