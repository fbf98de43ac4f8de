/*
 * Turns matched frames that already carry region numbers into one summary row per region. setData
 * stores parallel arrays of key names, match names, region flags and scores. start groups entries
 * by flag, totals their scores, reads start times and spans from the names, and passes each row to
 * SingleKeyResults. The text of the kept rows is appended to sb and sbFile for toString and
 * toStringFile.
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
	/// Summary description for SingleKey.
	/// </summary>
	internal class SingleKey
	{
		bool canPrint;
		Results_1N theResults;
		internal Helper70 h70;
		internal System.Text.StringBuilder sb = new System.Text.StringBuilder();
		internal System.Text.StringBuilder sbFile = new System.Text.StringBuilder();
		
		int length;
		string sTemp="";
		string[] sTempKeyArray, sTempMatchArray;
		int[] sTempFlagArray, iTempArray;

		public int errorCode;




		public SingleKey(Helper70 h)
		{
			h70 = h;
		}

		/// <summary>
		/// Keeps references to the caller's arrays without checks; all four are read by the same
		/// index.
		/// </summary>
		public bool setData(int length1, String sTemp1, String[] sTempKeyArray1, String[] sTempMatchArray1, int[] sTempFlagArray1, int[] iTempArray1 )
		{
			length = length1;
			sTemp = sTemp1;
			sTempKeyArray = sTempKeyArray1;
			sTempMatchArray = sTempMatchArray1;
			sTempFlagArray = sTempFlagArray1;
			iTempArray = iTempArray1;

			return true;
		}



		/// <summary>
		/// source must hold at least one element.
		/// </summary>
		private int getMax(int[] source)
		{
			int min = source[0];
			int max = source[0];

			for(int i=0; i<source.Length; i++)
			{
				if( min > source[i] )
					min = source[i];
	
				if( max < source[i] )
					max = source[i];

			} // end for

			return max;


		} // end int getMax


		/// <summary>
		/// Reads the next-to-last underscore field as an integer, so "clip_12_05" gives 12; missing
		/// underscores or a non-numeric field are logged and give 0.
		/// </summary>
		private int getSecond1(string s)
		{
			try
			{
				if( s == null ) return 0;
				int pos = s.LastIndexOf('_');
				string s1 = s.Substring(0, pos);
				pos = s1.LastIndexOf('_');
				string s2 = s1.Substring(pos+1);
				int i = Int32.Parse(s2);
				return i;
			}
			catch(Exception e)
			{
				h70.appendText(e.ToString()+"\n");
				return 0;
			}

		} // end getSecond1


		/// <summary>
		/// "clip_12_05" gives 5; failures are logged and give 0.
		/// </summary>
		private int getSecond2(string s)
		{
			try
			{
				if( s == null ) return 0;
				int pos = s.LastIndexOf('_');
				string s1 = s.Substring(pos+1);
				if( canPrint )  h70.appendText(s+" "+s1+"\n");
				int i = Int32.Parse(s1);
				return i;
			}
			catch(Exception e)
			{
				h70.appendText(e.ToString()+"\n");
				return 0;
			}
		} // end getSecond2

		
		/// <summary>
		/// Strips the last two underscore fields, so "clip_12_05" gives "clip"; null input or fewer
		/// than two underscores give null.
		/// </summary>
		private string getName(string s)
		{
			try
			{
				if( s == null ) return s;
				int pos = s.LastIndexOf('_');
				string s1 = s.Substring(0, pos);
				pos = s1.LastIndexOf('_');
				string s2 = s1.Substring(0, pos);
				return s2;
			}
			catch(Exception e)
			{
				h70.appendText(e.ToString()+"\n");
				return null;
			}
		} // end getName

		/// <summary>
		/// Builds one row per region number from 1 to the largest flag value. A region with no
		/// entries gives no row.
		/// </summary>
		public bool start()
		{
			int lasN = getMax(sTempFlagArray);
			if( canPrint )  h70.appendText("\tNumber of regions : " + lasN + "\n");

			// Reused for every region, so only the first k slots hold current entries; length must
			// cover the largest region.
			String[] subKeyArray = new String[length];
			String[] subMatchArray = new String[length];
			int[] subScoreArray = new int[length];

			SingleKeyResults r = new SingleKeyResults(lasN, h70);


			for(int i=1; i<=lasN; i++)
			{	
				if( canPrint )  h70.appendText("\t Region " + i + "\n");

				int k = 0;
				for(int j=0; j<sTempFlagArray.Length; j++)
					if( sTempFlagArray[j] == i )
					{
						subKeyArray[k] = sTempKeyArray[j];	
						subMatchArray[k] = sTempMatchArray[j];
						subScoreArray[k] = iTempArray[j];	
						k++;
					}
				if( k == 0 )
					continue;

				int sum = 0;
				int avg = 0;
				int count = 0;
				for(int j=0; j<k; j++)
				{
					sum += subScoreArray[j];
					count++;
					if( canPrint )  h70.appendText("\t" +j+" "+ subKeyArray[j]+" "+subMatchArray[j]+" "+subScoreArray[j]+" "+sTempFlagArray[j]+"\n");
				}
				if( count > 0 )
					avg = sum / count;


				// The name and times come from the region's first and last entries in array order.
				// With a first entry at 12 + 0.01 * 5 = 12.05 and a last at 14.10, the span is 1 +
				// 14.10 - 12.05 = 3.05.
				string oKey = getName(subKeyArray[0]);
				string iKey1 = subKeyArray[0];
				string iKey2 = subKeyArray[k-1];
				double dKey1 = getSecond1(iKey1) + 0.01 * getSecond2(iKey1);
				double dKey2 = getSecond1(iKey2) + 0.01 * getSecond2(iKey2);
				double dKey = 1 + dKey2 - dKey1;

				// The chained assignment also overwrites the sTemp field with the match name.
				string oMatch = sTemp = getName(subMatchArray[0]);
				string mKey2 = subMatchArray[0];
				string mKey3 = subMatchArray[k-1];
				double dMatch1 = getSecond1(mKey2) + 0.01 * getSecond2(mKey2);
				double dMatch2 = getSecond1(mKey3) + 0.01 * getSecond2(mKey3);
				double dMatch = 1 + dMatch2 - dMatch1;
				double dMatchAvg = (dKey + dMatch) / 2;

				if( canPrint )  h70.appendText("\t" + oKey + "\t" + dKey1 + "\t" + dMatchAvg + "\t"
					+ oMatch  + "\t" + dMatch1 + "\t" + dMatchAvg + "\t" + sum + "\n");

				// Rows are stored in the order add accepts them, so a skipped or rejected region
				// leaves no gap.
				r.add(i-1, oKey, dKey1, dMatchAvg, oMatch, dMatch1, dMatchAvg, sum, avg);


			}

			// Appends rather than replaces, so calling start again adds a second block to both
			// outputs.
			sb.Append(r.toString());
			sbFile.Append(r.toStringFile());
			return true;

		} // end start


		public String toString()
		{

			return sb.ToString();

		} // end toString



		public String toStringFile()
		{

			return sbFile.ToString();

		} // end toStringFile


	} // end SingleKey
}
