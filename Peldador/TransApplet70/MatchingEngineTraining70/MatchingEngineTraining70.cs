using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	/// <summary>
	/// Training of the matching engine: per-position radii, radius types and the gap array, learnt
	/// from pairs of library entries known to match, and the filter mode that decides whether the
	/// radii turn pairs away before scoring.
	/// </summary>
	public class MatchingEngineTraining70
	{
		/// <summary>
		/// Filter modes: BYPASS lets every pair through to scoring, TRAINED applies the radii.
		/// </summary>
		internal const int BYPASS = 0;
		internal const int TRAINED = 1;
		
		/// <summary>
		/// bound_type values: the radius of a position is absolute, or a percentage of the value.
		/// </summary>
		internal const int ABSOLUTE = 0;
		internal const int RELATIVE = 1;
		
		internal RichTextBox display;
		internal MessageWindow msg;
		
		private int M = 350;
		private int[] bound;
		private int[] bound_percent;
		private int[] bound_type;
		private abmBioLayerNeuralGapArray abmtga;
		
		private int bioFilter = 0;
		private int bioFilterMode = BYPASS;
		private int bioFilterFaultScale = 35;
		private bool trained = false;
		
		public MatchingEngineTraining70(RichTextBox display1)
		{
			display = display1;
			msg = new MessageWindow(display);
			setDefaults();
		}
		
		/// <summary>
		/// a1_txt is a signature library file, match_txt one pair of its IDs a line (tab-separated)
		/// known to match. Radii and gap array become the largest differences of those pairs. False,
		/// with a message, on a missing file, an unknown ID, unequal lengths or no pair.
		/// </summary>
		public bool train(string a1_txt, string match_txt)
		{
			if (a1_txt == null || !File.Exists(a1_txt)) { msg.appendText("Training: library file not found: " + a1_txt + "\n"); return false; }
			if (match_txt == null || !File.Exists(match_txt)) { msg.appendText("Training: match file not found: " + match_txt + "\n"); return false; }
			
			ImageLibrary70.ImageLibrary lib = new ImageLibrary70.ImageLibrary(display);
			if (!lib.load(a1_txt)) { msg.appendText("Training: library file not loaded: " + a1_txt + "\n"); return false; }
			Dictionary<string, int[]> byID = getEntries(lib);
			
			List<int[]> first = new List<int[]>();
			List<int[]> second = new List<int[]>();
			string[] lines = File.ReadAllLines(match_txt);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0) continue;
				string[] ids = line.Split('\t');
				if (ids.Length < 2) { msg.appendText("Training: line " + (i + 1) + " is not a pair of IDs\n"); return false; }
				string id1 = ids[0].Trim(), id2 = ids[1].Trim();
				if (!byID.ContainsKey(id1)) { msg.appendText("Training: unknown ID " + id1 + "\n"); return false; }
				if (!byID.ContainsKey(id2)) { msg.appendText("Training: unknown ID " + id2 + "\n"); return false; }
				if (byID[id1].Length != byID[id2].Length) { msg.appendText("Training: " + id1 + " and " + id2 + " differ in length\n"); return false; }
				first.Add(byID[id1]);
				second.Add(byID[id2]);
			}
			if (first.Count == 0) { msg.appendText("Training: no pair in " + match_txt + "\n"); return false; }
			
			int m = first[0].Length;
			for (int i = 1; i < first.Count; i++)
				if (first[i].Length != m) { msg.appendText("Training: signatures differ in length\n"); return false; }
			
			setParameterM(m);
			abmtga.clearAll();
			for (int k = 0; k < M; k++) bound[k] = 0;
			for (int i = 0; i < first.Count; i++)
			{
				for (int k = 0; k < M; k++)
				{
					int d = Math.Abs(first[i][k] - second[i][k]);
					if (d > bound[k]) bound[k] = d;
					abmtga.learn(k, (first[i][k] + second[i][k]) / 2, d);
				}
			}
			abmtga.fillUnseen();
			trained = true;
			msg.appendText("Training: " + first.Count + " pairs, length " + M + "\n");
			return true;
		}
		
		private Dictionary<string, int[]> getEntries(ImageLibrary70.ImageLibrary lib)
		{
			Dictionary<string, int[]> byID = new Dictionary<string, int[]>();
			ImageLibrary70.abmBioLayerBioTemplateArray a1 = lib.get1();
			if (a1 != null)
				for (int i = 0; i < a1.getN(); i++)
					byID[a1.get(i).getID()] = a1.get(i).getData();
			ImageLibrary70.abmBioLayerBioTemplateArray2 a2 = lib.get2();
			if (a2 != null)
				for (int i = 0; i < a2.getNumberOfElement(); i++)
					byID[a2.getSignature(i).getID()] = a2.getSignature(i).getData();
			return byID;
		}
		
		public int getBioFilter()
		{
			return bioFilter;
		}
		
		public void setBioFilter(int x)
		{
			bioFilter = x;
		}
		
		public int getBioFilterMode()
		{
			return bioFilterMode;
		}
		
		/// <summary>
		/// BYPASS (0) or TRAINED (1); any other value leaves the mode as it is.
		/// </summary>
		public void setBioFilterMode(int x)
		{
			if (x == BYPASS || x == TRAINED) bioFilterMode = x;
		}
		
		/// <summary>
		/// In TRAINED mode, the number of positions that may lie outside their radius for a pair to
		/// pass; a tenth of the 350 positions by default.
		/// </summary>
		public int getBioFilterFaultScale()
		{
			return bioFilterFaultScale;
		}
		
		public void setBioFilterFaultScale(int x)
		{
			bioFilterFaultScale = x;
		}
		
		public bool isTrained()
		{
			return trained;
		}
		
		public bool setIsTrained(bool b)
		{
			trained = b;
			return true;
		}
		
		/// <summary>
		/// The template length; a new length resets radii, types and gap array to the untrained
		/// defaults.
		/// </summary>
		public bool setParameterM(int M1)
		{
			if (M1 <= 0) return false;
			if (M1 == M) return true;
			M = M1;
			setDefaults();
			trained = false;
			return true;
		}
		
		/// <summary>
		/// Absolute radius per position; the array must hold one value a position.
		/// </summary>
		public bool setParameterRadius(int[] bound1)
		{
			if (bound1 == null || bound1.Length != M) return false;
			bound = (int[]) bound1.Clone();
			return true;
		}
		
		/// <summary>
		/// Radius per position as a percentage of the value, used where the type is RELATIVE.
		/// </summary>
		public bool setParameterRelativeRadius(int[] bound_percent1)
		{
			if (bound_percent1 == null || bound_percent1.Length != M) return false;
			bound_percent = (int[]) bound_percent1.Clone();
			return true;
		}
		
		/// <summary>
		/// ABSOLUTE (0) or RELATIVE (1) per position.
		/// </summary>
		public bool setParameterType(int[] bound_type1)
		{
			if (bound_type1 == null || bound_type1.Length != M) return false;
			bound_type = (int[]) bound_type1.Clone();
			return true;
		}
		
		internal int getParameterM()
		{
			return M;
		}
		
		internal int[] getParameterRadius()
		{
			return bound;
		}
		
		internal int[] getParameterType()
		{
			return bound_type;
		}
		
		internal abmBioLayerNeuralGapArray getGapArray()
		{
			return abmtga;
		}
		
		/// <summary>
		/// The allowed difference at position k for a value v: the absolute radius, or the
		/// percentage of v where the type of k is RELATIVE.
		/// </summary>
		internal int getAllowedRadius(int k, int v)
		{
			if (k >= M) return 0;
			if (bound_type[k] == RELATIVE) return Math.Abs(v) * bound_percent[k] / 100;
			return bound[k];
		}
		
		private void setDefaults()
		{
			bound = new int[M];
			bound_percent = new int[M];
			bound_type = new int[M];
			for (int k = 0; k < M; k++)
			{
				bound[k] = abmBioLayerNeuralGapArray.getDefault(k);
				bound_percent[k] = 20;
				bound_type[k] = ABSOLUTE;
			}
			abmtga = new abmBioLayerNeuralGapArray(M);
		}
	}
}
