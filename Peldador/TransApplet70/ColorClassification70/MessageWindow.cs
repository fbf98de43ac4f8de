using System;
using System.Drawing.Imaging;
using System.Text;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// provide funcitons to write messages in Richtext box when its windows version
	/// and handle exceptions
	/// </summary>
	public class MessageWindow
	{
		/// <summary>
		/// Build a console version of message display which does not need a display
		/// </summary>
		public MessageWindow()
		{
			// set this variable as false to write display it to console windows
			isWindowsVersion = false;
			// The console constructor leaves display3 null, so ReFresh must not be called on an
			// object built this way.
			consoleMessage = new StringBuilder();
		}
		/// <summary>
		/// Build a windows version of message display
		/// </summary>
		/// <param name="dis">The RichtextBox used to display.</param>
		public MessageWindow(System.Windows.Forms.RichTextBox dis)
		{
			// The text box is held by reference and written to directly from appendText and
			// setText.
			display3 = dis;
			// set this variable as true to write display it to Richtext
			isWindowsVersion = true;
			consoleMessage = new StringBuilder();
		}
		public bool IsWindowsVersion {
			
			get{ return this.isWindowsVersion;}
			set{ this.isWindowsVersion = value;}
		}
		public bool PrintConsoleMessage {
			
			get{ return this.printConsoleMessage;}
			set{ this.printConsoleMessage = value;}
		}
		public string getConsoleMessage()
		{
			return consoleMessage.ToString();
		}

		public System.Windows.Forms.RichTextBox display3 = null;
		private bool isWindowsVersion = true;
		private bool printConsoleMessage = false;
		private System.Text.StringBuilder consoleMessage;
		/// <summary>
		/// This needs display3 to be non-null. It does not check isWindowsVersion.
		/// </summary>
		public void ReFresh()
		{
			display3.Refresh();
		}
		
		/// <summary>
		/// Add a new string to display
		/// </summary>
		/// <param name="s">New string to be added</param>
		public void appendText(string s)
		{
            // The text is recorded in the buffer before any output, whichever mode is set, so
            // getConsoleMessage always holds everything appended since the last setText.
            consoleMessage.Append(s);
			if(isWindowsVersion)
			{
				// If IsWindowsVersion is set to true when there is no text box, this write fails
				// and the catch sends the text to the console with a prefix.
				try		{
					display3.AppendText(s);
					// The box is refreshed after every append, so that progress shows while a long
					// operation still holds the UI thread.
					display3.Refresh();
				}
				catch(Exception){
					System.Console.Write("RichtextBox error: " + s);
				}
			} else {
                // Console output is off by default. The text is still buffered.
                if (printConsoleMessage) System.Console.Write(s);
			}
		}

		/// <summary>
		/// Override old text and display new one
		/// </summary>
		/// <param name="s">The new text to be displayed</param>
		public void setText(string s)
		{
			// Replaces the buffer instead of appending, so getConsoleMessage returns only s after
			// this call.
			consoleMessage = new StringBuilder();
			consoleMessage.Append(s);
			if(isWindowsVersion)
			{
				try		{
					display3.Text = s;
				}
				catch(Exception){
					System.Console.Write("RichtextBox error: " + s);
				}
			} else {
				if (printConsoleMessage) System.Console.Write(s);
			}

		}

	}
}
