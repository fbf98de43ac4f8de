/*
 * Collects up to N summary rows in parallel arrays and formats them as tab-separated text. add
 * appends a row unless it repeats an earlier match name with a key start inside that row's key
 * span; the two formatters differ only in their line ending.
 */
using System;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Input70;
using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// Summary description for SingleKeyResults.
	/// </summary>
	internal class SingleKeyResults
	{


		string[] key;
		double[] keyStart;
		double[] keyLength;
		string[] match;
		double[] matchStart;
		double[] matchLength;
		int[] scores;
		int[] scoreAvg;
		int count;

		internal Helper70 h70;

		/// <summary>
		/// N is the capacity; count starts at 0, and callers must make no more than N accepted
		/// adds.
		/// </summary>
		public SingleKeyResults(int N, Helper70 h)
		{
			key = new string[N];
			keyStart = new double[N];
			keyLength = new double[N];
			match = new string[N];
			matchStart = new double[N];
			matchLength = new double[N];
			scores = new int[N];
			scoreAvg = new int[N];
			h70 = h;

		}// end constructor


		public bool add(int i, string key1, double keyStart1, double keyLength1, string match1
			, double matchStart1, double matchLength1, int scores1, int avg1)
		{

			if( count == 0 )
			{
				key[0] = key1;
				keyStart[0] = keyStart1;
				keyLength[0] = keyLength1;
				match[0] = match1;
				matchStart[0] = matchStart1;
				matchLength[0] = matchLength1;
				scores[0] = scores1;
				scoreAvg[0] = avg1;
				count = 1;

			}
			else
			{
				bool add = true;
				// Example: a kept row for match "clip" starting at 12.05 with length 3.05 covers
				// 12.05 to 15.10, so a new "clip" row starting at 14 is dropped and one at 15.5 is
				// kept. match1 must not be null here.
				for(int j=0; j<count; j++)
					if( match1.Equals( match[j] ) &&
						keyStart1 >= keyStart[j] && keyStart1 <= keyStart[j] + keyLength[j]
					)
						add = false;

				if( add )
				{
					key[count] = key1;
					keyStart[count] = keyStart1;
					keyLength[count] = keyLength1;
					match[count] = match1;
					matchStart[count] = matchStart1;
					matchLength[count] = matchLength1;
					scores[count] = scores1;
					scoreAvg[count] = avg1;
					count +=1;
				}
			}


			// Returns true whether or not the row was kept.
			return true;

		} // end add


		public string toString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Numbers are formatted with the current culture.
			for(int i=0; i<count; i++)
				sb.Append("\t"+key[i]+"\t"+keyStart[i]+"\t"+keyLength[i]+"\t"
					+match[i]+"\t"+matchStart[i]+"\t"+matchLength[i]+"\t"
					+scores[i]+"\t"+scoreAvg[i]+"\n");

			return sb.ToString();

		} // end toString


		public string toStringFile()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i=0; i<count; i++)
				sb.Append("\t"+key[i]+"\t"+keyStart[i]+"\t"+keyLength[i]+"\t"
					+match[i]+"\t"+matchStart[i]+"\t"+matchLength[i]+"\t"
					+scores[i]+"\t"+scoreAvg[i]+"\r"+"\n");

			return sb.ToString();

		} // end toStringFile


	}
}
