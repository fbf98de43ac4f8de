using System;
using System.Collections.Generic;
using System.Text;
using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// State and checks under MatchingEngineObject: the result holder, the output files, the
	/// template checks, the bio-filter gate and the set-to-set loops.
	/// </summary>
	public class MatchingEngineObjectLow
	{
		internal MatchingEngine abmbiln;
		
		/// <summary>
		/// false searches the library's two stores (get1, get2); true walks its list (getList).
		/// </summary>
		internal bool isVersion2007 = false;
		internal bool canPrint = false;
		internal Results_1N.Results_1N out63;
		internal StringBuilder sb;
		internal abmBioLayerNeuralFile abmf, abmf1, abmf2;
		
		/// <summary>
		/// Radii, radius types and gap array are read from the linked training at every use, so
		/// training done after the link is what the next match sees.
		/// </summary>
		internal int[] bound
		{
			get { return abmbiln.meLayer.training.getParameterRadius(); }
		}
		
		internal int[] bound_type
		{
			get { return abmbiln.meLayer.training.getParameterType(); }
		}
		
		internal MatchingEngineTraining70.abmBioLayerNeuralGapArray abmtga
		{
			get { return abmbiln.meLayer.training.getGapArray(); }
		}
		
		public MatchingEngineObjectLow(MatchingEngine abmbiln1)
		{
			abmbiln = abmbiln1;
			out63 = new Results_1N.Results_1N();
			sb = new StringBuilder();
			abmf = new abmBioLayerNeuralFile();
			abmf1 = new abmBioLayerNeuralFile();
			abmf2 = new abmBioLayerNeuralFile();
		}
		
		internal void appendText(string s)
		{
			abmbiln.meLayer.appendText(s);
		}
		
		internal void setText(string s)
		{
			abmbiln.meLayer.setText(s);
		}
		
		/// <summary>
		/// True when both templates exist, have the same non-zero length, and the training covers
		/// that length.
		/// </summary>
		internal bool testTemplateVsLib(abmBioLayerBioTemplate t1, abmBioLayerBioTemplate t2)
		{
			if (t1 == null || t2 == null) return false;
			int[] d1 = t1.getData();
			int[] d2 = t2.getData();
			if (d1 == null || d2 == null) return false;
			if (d1.Length == 0 || d1.Length != d2.Length) return false;
			return d1.Length <= abmbiln.meLayer.training.getParameterM();
		}
		
		/// <summary>
		/// The bio-filter gate before scoring: every pair passes in BYPASS mode; in TRAINED mode a
		/// pair passes when no more positions than the fault scale lie outside their radius.
		/// </summary>
		internal bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
		{
			MatchingEngineTraining70.MatchingEngineTraining70 tr = abmbiln.meLayer.training;
			if (tr.getBioFilterMode() != MatchingEngineTraining70.MatchingEngineTraining70.TRAINED) return true;
			return countFaults(c1, c2, 10) <= tr.getBioFilterFaultScale();
		}
		
		/// <summary>
		/// The number of positions whose difference exceeds iLevel tenths of the allowed radius
		/// (10 = the full radius, 0 = any difference); positions one template lacks count as well.
		/// </summary>
		internal long compareRecord_Diagnosis(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2, int iLevel)
		{
			if (iLevel < 0) iLevel = 0;
			return countFaults(c1, c2, iLevel);
		}
		
		private int countFaults(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2, int iLevel)
		{
			MatchingEngineTraining70.MatchingEngineTraining70 tr = abmbiln.meLayer.training;
			int m1 = c1.getM();
			int m2 = c2.getM();
			int m = Math.Min(m1, m2);
			int faults = Math.Abs(m1 - m2);
			for (int k = 0; k < m; k++)
			{
				int d = Math.Abs(c1.get(k) - c2.get(k));
				if (d * 10L > (long) tr.getAllowedRadius(k, c1.get(k)) * iLevel) faults++;
			}
			return faults;
		}
		
		/// <summary>
		/// Set-to-set matching over the two stores of each library: every query of a1 is matched
		/// against every entry of a2 and written to the three output files.
		/// </summary>
		internal bool Compare_doubleLoop(ImageLibrary a1, ImageLibrary a2)
		{
			if (a1 == null || a2 == null) { appendText("No Image Library! \n"); return false; }
			List<abmBioLayerBioTemplate> targets = getStores(a2);
			List<abmBioLayerBioTemplate> queries = getStores(a1);
			for (int i = 0; i < queries.Count; i++)
				if (!matchQuery(queries[i], targets)) return false;
			appendText("Number of Queries = " + queries.Count + "\n");
			return true;
		}
		
		/// <summary>
		/// As Compare_doubleLoop, over each library's list. The targets are copied out before the
		/// queries are walked, so one library passed twice does not share a cursor between loops.
		/// </summary>
		internal bool Compare_doubleLoop_2007(ImageLibrary a1, ImageLibrary a2)
		{
			if (a1 == null || a2 == null) { appendText("No Image Library! \n"); return false; }
			SignatureList list2 = a2.getList();
			SignatureList list1 = a1.getList();
			if (list1 == null || list2 == null) { appendText("Image Library fails! \n"); return false; }
			List<abmBioLayerBioTemplate> targets = new List<abmBioLayerBioTemplate>();
			for (list2.Reset(); !list2.EndOfList(); list2.Advance())
				targets.Add(list2.CurrentItem());
			int n = 0;
			for (list1.Reset(); !list1.EndOfList(); list1.Advance())
			{
				if (!matchQuery(list1.CurrentItem(), targets)) return false;
				n++;
			}
			appendText("Number of Queries = " + n + "\n");
			return true;
		}
		
		private List<abmBioLayerBioTemplate> getStores(ImageLibrary lib)
		{
			List<abmBioLayerBioTemplate> all = new List<abmBioLayerBioTemplate>();
			abmBioLayerBioTemplateArray s1 = lib.get1();
			if (s1 != null)
				for (int i = 0; i < s1.getN(); i++) all.Add(s1.get(i));
			abmBioLayerBioTemplateArray2 s2 = lib.get2();
			if (s2 != null)
				for (int i = 0; i < s2.getNumberOfElement(); i++) all.Add(s2.getSignature(i));
			return all;
		}
		
		/// <summary>
		/// One query against the targets, as one-to-many matching does it: the length check, the
		/// bio-filter gate, the score and the threshold. The hits go to out63, then the query's ID
		/// and hits to the text file and the two HTML bodies.
		/// </summary>
		private bool matchQuery(abmBioLayerBioTemplate q, List<abmBioLayerBioTemplate> targets)
		{
			if (!testTemplateVsLib(q, targets.Count > 0 ? targets[0] : null))
			{
				setText("Image Template MisMatch in N: M Matching:\n");
				appendText("N Length: " + (q == null ? 0 : q.getData().Length) + "\n");
				appendText("M Length: " + (targets.Count > 0 ? targets[0].getData().Length : 0) + "\n");
				appendText("Training Length: " + bound_type.Length + "\n");
				return false;
			}
			out63.clear();
			for (int e = 0; e < targets.Count; e++)
			{
				abmBioLayerBioTemplate t = targets[e];
				if (!compareRecord(q, t)) continue;
				int score = abmbiln.meLayer.abmbilnsc.getScore(q, t, bound, abmtga);
				if (score < abmbiln.getThreshold()) continue;
				out63.addImagePath(t.getDir());
				out63.addImageName(t.getFileName());
				out63.addImageID(t.getID());
				out63.addScore("" + score);
				out63.addX(t.getImageX());
				out63.addY(t.getImageY());
				out63.addW(t.getImageW());
				out63.addH(t.getImageH());
			}
			string key = q.getID();
			string text = key + "\r\n" + out63.toStringTextFile();
			sb.Append(text + "\r\n");
			abmf.print(text);
			abmf1.print(out63.toStringHtmlFile1(key));
			abmf2.print(out63.toStringHtmlFile2(key));
			if (canPrint) appendText(key + ": " + out63.getN() + " matches\n");
			return true;
		}
	}
}
