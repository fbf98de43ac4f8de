using System;
using System.Text;
using Peldador.TransApplet70.Helper70;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// Regroups frame matches into one entry per video (path + name). An entry keeps the fields of
	/// the video's first frame match; its score is the sum of the scores of all its frame matches,
	/// so a video that matched more key frames ranks higher.
	/// </summary>
	public class VideoMatchingResults_1N
	{
		TheElement[] elements;
		int n = 0;
		Helper70 h;

		/// <summary>
		/// Room for capacity entries, the number of frame matches to be inserted.
		/// </summary>
		public VideoMatchingResults_1N(int capacity, Helper70 h1)
		{
			elements = new TheElement[capacity];
			h = h1;
		}

		/// <summary>
		/// Adds the frame match's score (an integer string) to its video's entry, or copies the
		/// match into a new entry. False when there is no room.
		/// </summary>
		public bool insertElement(TheElement obj)
		{
			long score = long.Parse(obj.theScore);
			for (int i = 0; i < n; i++)
			{
				if (elements[i].thePath == obj.thePath && elements[i].theName == obj.theName)
				{
					elements[i].theScore = (long.Parse(elements[i].theScore) + score).ToString();
					return true;
				}
			}
			if (n >= elements.Length)
			{
				h.appendText("Video results full at " + n + "!\n");
				return false;
			}
			TheElement e = new TheElement();
			e.theID = obj.theID;
			e.thePath = obj.thePath;
			e.theName = obj.theName;
			e.theScore = score.ToString();
			e.theX = obj.theX;
			e.theY = obj.theY;
			e.theW = obj.theW;
			e.theH = obj.theH;
			elements[n] = e;
			n++;
			return true;
		}

		public int getN()
		{
			return n;
		}

		public TheElement getElement(int i)
		{
			return elements[i];
		}

		public string toString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Matched videos: " + n + "\n");
			for (int i = 0; i < n; i++)
			{
				sb.Append(elements[i].theScore + "\t" + elements[i].thePath + elements[i].theName + "\n");
			}
			return sb.ToString();
		}
	}
}
