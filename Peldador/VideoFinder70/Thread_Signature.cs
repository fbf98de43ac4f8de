using System;
using System.Threading;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// Source signature thread.
	/// </summary>
	
	internal class Thread_Signature
	{
		/**
		 * Text display for the main program.
		 */   
		private Form1 f;

		public Thread_Signature(Form1 f1)
		{
			f = f1;
		}

		//
		// Thread method to calculate another long running value.
		//
		public void start(Object oNotUsed)
		{
			if (f.gui.imageAbsoultePath == null)
			{
				f.appendText("Source Directory Selection Fails!\nPlease select a Source Directory!\n");
				return;
			}
			// The form is the lock object shared with ThreadKey, so building keys and sources
			// never runs at the same time.
			Monitor.Enter(f);
			try
			{
				bool bValue = f.myLib.clearSource();
				if(!bValue)
				{
					f.appendText("Source library initiation fails!\n");
					return;
				}
				// Each pass adds the current source and then moves to the next, so the source
				// position must start at the first entry. A source that fails to load is passed
				// over.
				for ( int i = 0; i < f.gui.imageAbsoultePath.Length;i++)
				{
					// Collecting each pass frees the bitmaps of the last image before the next is
					// loaded.
					System.GC.Collect();    // free memory
					
					bValue = f.myLib.add_Source();
					if (!bValue)
					{
						f.appendText("Source library addition fails!\n");
						return;
					}						
					bValue = f.gui.Button_Next_source();
					while (!bValue && ++i < f.gui.imageAbsoultePath.Length) bValue = f.gui.Button_Next_source();
				}			
				bValue = f.myLib.sourceLib.backup(f.dataDir + f.gc.sourceFileName);
				if( ! bValue)
				{
					f.appendText("Source Lib: Save to " + f.gc.sourceFileName + " Fails!\n");
					return;
				}
				if (f.gui.canPrint)
				{
					f.setText("");
					f.myLib.sourceLib.print();
				}
				f.appendText("Save signatures to " + f.dataDir + f.gc.sourceFileName + "\n");
			}
			finally
			{
				Monitor.Exit(f);
			}
		}
	}
}
