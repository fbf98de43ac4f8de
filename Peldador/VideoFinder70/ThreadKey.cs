using System;
using System.Threading;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// ThreadKey thread.
	/// </summary>
	
	internal class ThreadKey
	{
		/**
		 * Text display for the main program.
		 */   
		private Form1 f;

		public ThreadKey(Form1 f1)
		{
			f = f1;
		}

		//
		// Thread method to calculate another long running value.
		//
		public void start(Object oNotUsed)
		{
			// Holding the form lock keeps this key build from overlapping the source signature
			// thread.
			Monitor.Enter(f);
			try
			{
				f.myLib.add_Key_new();
			}
			finally
			{
				Monitor.Exit(f);
			}
		}
	}
}
