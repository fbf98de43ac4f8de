/*
 * Starts the Windows Forms message loop with the main window.
 */
using System;
using System.Windows.Forms;

namespace Peldador.VideoFinder70
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
