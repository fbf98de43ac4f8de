using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Results_1N
{
	/// <summary>
	/// The matches of a query as parallel string columns: ID, name, path, score, x, y, w, h, and S
	/// (the ID of the key that found the row, filled only by callers that add it). Scores are
	/// integer strings.
	/// </summary>
	public class Results_1N
	{
		RichTextBox display;
		List<string> theID = new List<string>();
		List<string> theName = new List<string>();
		List<string> thePath = new List<string>();
		List<string> theScore = new List<string>();
		List<string> theX = new List<string>();
		List<string> theY = new List<string>();
		List<string> theW = new List<string>();
		List<string> theH = new List<string>();
		List<string> theS = new List<string>();

		public Results_1N()
		{
		}

		public Results_1N(RichTextBox display1)
		{
			display = display1;
		}

		public void addImageID(string s) { theID.Add(s); }
		public void addImageName(string s) { theName.Add(s); }
		public void addImagePath(string s) { thePath.Add(s); }
		public void addScore(string s) { theScore.Add(s); }
		public void addX(string s) { theX.Add(s); }
		public void addY(string s) { theY.Add(s); }
		public void addW(string s) { theW.Add(s); }
		public void addH(string s) { theH.Add(s); }
		public void addS(string s) { theS.Add(s); }

		/// <summary>
		/// The column as a new array of its own length; null when it is empty.
		/// </summary>
		string[] copy(List<string> a)
		{
			if (a.Count == 0) return null;
			return a.ToArray();
		}

		public string[] getImageID() { return copy(theID); }
		public string[] getImageName() { return copy(theName); }
		public string[] getImagePath() { return copy(thePath); }
		public string[] getScore() { return copy(theScore); }
		public string[] getX() { return copy(theX); }
		public string[] getY() { return copy(theY); }
		public string[] getW() { return copy(theW); }
		public string[] getH() { return copy(theH); }

		public string getImageID(int i) { return theID[i]; }
		public string getImageName(int i) { return theName[i]; }
		public string getImagePath(int i) { return thePath[i]; }
		public string getScore(int i) { return theScore[i]; }
		public string getX(int i) { return theX[i]; }
		public string getY(int i) { return theY[i]; }
		public string getW(int i) { return theW[i]; }
		public string getH(int i) { return theH[i]; }
		public string getS(int i) { return theS[i]; }

		/// <summary>
		/// The number of rows.
		/// </summary>
		public int getN() { return theName.Count; }
		public int getNumberOfMatches() { return getN(); }

		/// <summary>
		/// True when it holds a match.
		/// </summary>
		public bool getStatus() { return getN() > 0; }

		public void clear()
		{
			theID.Clear();
			theName.Clear();
			thePath.Clear();
			theScore.Clear();
			theX.Clear();
			theY.Clear();
			theW.Clear();
			theH.Clear();
			theS.Clear();
		}

		/// <summary>
		/// A new Results_1N with the rows ordered best score first, scores compared as numbers;
		/// rows of equal score keep their order. A score that is not a number goes last.
		/// </summary>
		public Results_1N sort()
		{
			int n = getN();
			int[] order = new int[n];
			double[] value = new double[n];
			for (int i = 0; i < n; i++)
			{
				order[i] = i;
				if (!double.TryParse(theScore[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value[i]))
					value[i] = double.NegativeInfinity;
			}
			Array.Sort(order, (a, b) =>
			{
				int c = value[b].CompareTo(value[a]);
				return (c != 0) ? c : a.CompareTo(b);
			});
			Results_1N r = new Results_1N(display);
			foreach (int i in order)
			{
				r.addImageID(theID[i]);
				r.addImageName(theName[i]);
				r.addImagePath(thePath[i]);
				r.addScore(theScore[i]);
				r.addX(theX[i]);
				r.addY(theY[i]);
				r.addW(theW[i]);
				r.addH(theH[i]);
				if (i < theS.Count) r.addS(theS[i]);
			}
			return r;
		}

		/// <summary>
		/// The rows for display: a header line, then one tab-separated row per match.
		/// </summary>
		public string toString()
		{
			return table("\n");
		}

		/// <summary>
		/// The rows as a tab-separated text file with CR LF line ends: ID, Name, Path, Score, X, Y, W, H.
		/// </summary>
		public string toStringTextFile()
		{
			return table("\r\n");
		}

		string table(string eol)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("ID\tName\tPath\tScore\tX\tY\tW\tH").Append(eol);
			for (int i = 0; i < getN(); i++)
			{
				sb.Append(theID[i]).Append('\t').Append(theName[i]).Append('\t').Append(thePath[i]);
				sb.Append('\t').Append(theScore[i]).Append('\t').Append(theX[i]).Append('\t').Append(theY[i]);
				sb.Append('\t').Append(theW[i]).Append('\t').Append(theH[i]).Append(eol);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The body of the .htm file: the key as a heading, then the rows as a table.
		/// </summary>
		public string toStringHtmlFile1(string key)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<h3>").Append(WebUtility.HtmlEncode(key)).Append("</h3>\r\n");
			sb.Append("<table border=\"1\">\r\n<tr><th>ID</th><th>Name</th><th>Path</th><th>Score</th>");
			sb.Append("<th>X</th><th>Y</th><th>W</th><th>H</th></tr>\r\n");
			for (int i = 0; i < getN(); i++)
			{
				sb.Append("<tr>");
				string[] row = { theID[i], theName[i], thePath[i], theScore[i], theX[i], theY[i], theW[i], theH[i] };
				foreach (string s in row)
					sb.Append("<td>").Append(WebUtility.HtmlEncode(s)).Append("</td>");
				sb.Append("</tr>\r\n");
			}
			sb.Append("</table>");
			return sb.ToString();
		}

		/// <summary>
		/// The body of the .html file: the key as a heading, then one link a match to its file, with
		/// its score.
		/// </summary>
		public string toStringHtmlFile2(string key)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<h3>").Append(WebUtility.HtmlEncode(key)).Append("</h3>\r\n<ol>\r\n");
			for (int i = 0; i < getN(); i++)
			{
				string file = (thePath[i] + theName[i]).Replace('\\', '/').TrimStart('/');
				sb.Append("<li><a href=\"file:///").Append(WebUtility.HtmlEncode(file)).Append("\">");
				sb.Append(WebUtility.HtmlEncode(theName[i])).Append("</a> ").Append(WebUtility.HtmlEncode(theScore[i]));
				sb.Append("</li>\r\n");
			}
			sb.Append("</ol>");
			return sb.ToString();
		}
	}
}
