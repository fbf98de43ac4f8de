using System;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// One per-video result: the video's ID, path, name, score and region, all as strings.
	/// </summary>
	public class TheElement
	{
		public string theID = "";
		public string thePath = "";
		public string theName = "";
		public string theScore = "0";
		public string theX = "0";
		public string theY = "0";
		public string theW = "0";
		public string theH = "0";

		public TheElement()
		{
		}
	}
}
