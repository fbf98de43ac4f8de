/*
 * Splits the scored matches for one key frame into time regions and picks the best match in each.
 * setData stores the source names and scores and clears the region flags. getNumberOfRegion then
 * labels each entry with a region number: one region when all times lie close together, or else
 * repeated clustering around the best unlabelled score. setUp_getN must run after setData and
 * before the get_N methods, which read its per-region picks by a 1-based region number. Times are
 * the integer field before the last underscore of each source name.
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
	internal class SingleKeyFrame
	{
		bool canPrint;
		Results_1N theResults;
		internal Helper70 h70;
		int length;
		string key;
		string[] source;
		int[] score;
		int[] flags;

		public int errorCode;
		private double SingleMatchRangeInSeconds = 2;



		public SingleKeyFrame(Helper70 h)
		{
			h70 = h;
		}

		/// <summary>
		/// Returns false on a non-positive length or any null argument. length must not exceed the
		/// lengths of source and score, since loops index both up to it.
		/// </summary>
		public bool setData(int length1, string key1, string[] source1, int[] score1)
		{
			if( length1 <= 0 )
				return false;

			length = length1;

			
			if( key1 == null )
				return false;

			key = key1;
			
			
			if( source1 == null )
				return false;

			source = source1;

			
			if( score1 == null )
				return false;

			score = score1;

			flags = new int[score.Length];
			for(int i=0; i<length; i++)
				flags[i] = 0;

			return true;

		}


		/// <summary>
		/// getMaxScorePosition
		/// </summary>
		public int getMaxScorePosition()
		{

			// Ties keep the first index because the test is strict; empty or single-element scores
			// give 0.
			if( score.Length == 0 )
				return 0;

			if( score.Length == 1 )
				return 0;

			int min; int max;	int maxScorePos;


			min = score[0];
			max = score[0];
			maxScorePos = 0;
			for(int i=0; i<length; i++)
			{
				if( min > score[i] )
					min = score[i];
	
				if( max < score[i] )
				{
					max = score[i];
					maxScorePos = i;
				}
			}

			return maxScorePos;

		} // end getMaxScorePosition


		/// <summary>
		/// getMaxScorePositionWithFlag
		/// </summary>
		private int getMaxScorePositionWithFlag()
		{

			// Only unflagged entries compete. Because max starts at 0, entries scoring 0 or less
			// are never picked, and -1 comes back when no positive score is left.
			if( score.Length == 0 ) return 0;
			if( score.Length == 1 ) return score[0];

			int min, max, maxScorePos;
			min = 100;
			max = 0;
			maxScorePos = -1;

			for(int i=0; i<length; i++)
				if( flags[i]==0 )
				{
					if( min > score[i] )
						min = score[i];
	
					if( max < score[i] )
					{
						max = score[i];
						maxScorePos = i;
					}
				}

			return maxScorePos;

		} // end getMaxScorePositionWithFlag



		private int getSourceMax()
		{
			int min = getSecond1(source[0]);
			int max = getSecond1(source[0]);

			for(int i=0; i<length; i++)
			{
				if( min > getSecond1(source[i]) )
					min = getSecond1(source[i]);

				if( max < getSecond1(source[i]) )
					max = getSecond1(source[i]);

			} // end for

			return max;

		} // end getSourceMax


		private int getSourceMin()
		{
			int min = getSecond1(source[0]);
			int max = getSecond1(source[0]);

			for(int i=0; i<length; i++)
			{
				if( min > getSecond1(source[i]) )
					min = getSecond1(source[i]);

				if( max < getSecond1(source[i]) )
					max = getSecond1(source[i]);

			} // end for

			return min;

		} // end getSourceMin



		private bool NumOfRegionIs1()
		{
			if( source.Length == 1 )
				return true;


			// One region when the spread fits two seconds either side of the integer midpoint: min
			// 10 and max 14 give mid 12 with gaps of 2 and 2, so true; max 15 gives 3 above mid,
			// so false.
			int min = getSourceMin();
			int max = getSourceMax();
			int mid = (min+max)/2;

			bool is1 = (max-mid) <= (int) SingleMatchRangeInSeconds;
			bool is2 = (mid-min) <= (int) SingleMatchRangeInSeconds;

			if( is1 && is2 )
				return true;
			else
				return false;
		} // end NumOfRegionIs1

		
		private int NumOfRegionIsN()
		{
			for(int i=0; i<length; i++)
				flags[i] = 0;

			int numOfRegion = 1;
			int maxScorePos, maxSocoreSecond;

			int iter = 0;
			// Each pass takes the best unlabelled entry and gives its number to every entry within
			// two seconds of its time, including entries an earlier pass labelled, so an earlier
			// region can be left empty. iter caps the passes at length, which ends the loop when
			// only non-positive scores stay unlabelled.
			while( findMoreRegion() && iter++ < length )
				if( (maxScorePos = getMaxScorePositionWithFlag()) != -1 )
				{
					maxSocoreSecond = getSecond1(source[maxScorePos]);

					for(int i=0; i<length; i++)
					{
						if( canPrint )
							h70.appendText("i, maxScorePos, MaxScoreSecond, current, iteration: " + i + " " + maxScorePos + " " + maxSocoreSecond + " " + getSecond1(source[i]) + " " + iter + "\n\n");

						if( Math.Abs( maxSocoreSecond- getSecond1(source[i])) <= (int) SingleMatchRangeInSeconds )
							flags[i] = numOfRegion;

					} // end for

					numOfRegion += 1;

				} // end while findMoreRegion

				// Returns the highest region number, which setUp_getN uses as its region count.
				int max = flags[0];
				for(int i=0; i<length; i++)
				{
					if( canPrint ) 	h70.appendLine("" + flags[i]);

					if( max < flags[i] )
						max = flags[i];
				}

				return max;

		} // end NumOfRegionIsN

		
		
		private bool findMoreRegion()
		{
			for(int i=0; i<length; i++)
				if( flags[i] == 0 )
					return true;

			return false;

		} // end findMoreRegion

		
		
		
		
		public int getNumberOfRegion()
		{
			// Returns -1 on a null source or any exception, and 0 for no entries.
			if( source == null )
			{
				h70.appendText("SingleKeyFrame: Null source\n");
				return -1;
			}

			try
			{
				if( source.Length == 0 )
					return 0;

				if( NumOfRegionIs1() )
				{
					// Every entry belongs to region 1, so setUp_getN finds them there.
					for(int i=0; i<length; i++)
						flags[i] = 1;
					return 1;
				}
				else
					return NumOfRegionIsN();
			}
			catch(Exception e)
			{
				h70.appendText("SingleKeyFrame: " + e.ToString());
				return -1;
			}

		} // end getNumberOfRegion()




		public String get_1MaxMatchString()
		{
			// Best match over all entries, ignoring regions.
			int maxPos = getMaxScorePosition();


			string sOutPut = "";
			if( maxPos >= 0 )
			{
				sOutPut = 	source[maxPos];
			}

			return sOutPut;

		} // end get_1MaxMatchString


		int[] scoreN;
		string[] sourceN;
		public bool setUp_getN()
		{
			int numberOfRegions = getNumberOfRegion();

			sourceN = new string[numberOfRegions];
			scoreN = new int[numberOfRegions];


			// For each region number j+1 it copies the members and keeps the highest score, the
			// first one on ties; an empty region leaves null and 0 in its slot.
			for(int j=0; j<numberOfRegions; j++)
			{
				int counter = 0;
				for(int i = 0; i<length; i++)
					if( flags[i] == j+1 )
						counter++;

				if( counter != 0 )
				{

					string[] out_put = new string[counter];
					int[] out_put2 = new int[counter];

					counter = 0;
					for(int i = 0; i<length; i++)
						if( flags[i] == j+1 )
						{
							out_put[counter] = source[i];
							out_put2[counter] = score[i];
							counter++;
						}


					sourceN[j] = out_put[0];
					scoreN[j] = out_put2[0];
					for(int i= 0; i< out_put2.Length; i++)
						if( scoreN[j] < out_put2[i] )
						{
							sourceN[j] = out_put[i];
							scoreN[j] = out_put2[i];
						}
				}
			} //end for j

			for(int i=0; i< scoreN.Length; i++)
			{
				if( canPrint )  h70.appendLine("" + i + " " + sourceN[i] + " " + scoreN[i] + "\n");
			}

			return true;
		}

		/// <summary>
		/// l is 1-based: region 1 is sourceN[0].
		/// </summary>
		public String get_NMaxMatchString(int l)
		{
			return sourceN[l - 1];
		}

		public int get_1MaxScoreInt()
		{
			int maxPos = getMaxScorePosition();


			int sOutPut = 0;
			if( maxPos >= 0 )
			{
				sOutPut = 	score[maxPos];
			}

			return sOutPut;

		} // end get_1MaxScoreInt

		public int get_NMaxScoreInt(int l)
		{

			return scoreN[l - 1];

		} // end get_NMaxScoreInt


		/// <summary>
		/// Same parsing as in SingleKey: "clip_12_05" gives 12 here and 5 from getSecond2; failures
		/// are logged and give 0.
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


	}
}
