/*
 * Scores a pair of templates by summing a per-position closeness value over the first M-2
 * positions, with extra weight on positions 0 to 6. compareInt rates each position against two
 * tolerances: the trained bound for that position and the gap array's maximum for that position
 * and mean value. The raw sum is returned unless the layer asks for relative scores. In that case
 * it is scaled to 0-100 against a maximum and, when isTNS is set, remapped by a three-part linear
 * curve. getScore overwrites the shared M field and, on the non-TNS path, MaxScore.
 */
using System;
namespace Peldador.TransApplet70.MatchingEngine70
{
	class abmBioLayerNeuralScore
	{
		
		private int M;							
		private MatchingEngineLayer abmbiln;
		
		/// <summary>
		/// Once the non-TNS path has run, this holds the last computed maximum, and later TNS calls
		/// divide by that instead of the initial value.
		/// </summary>
		private int MaxScore =   760057 ;
		
		internal bool isTNS = true;
		
		/// <summary>
		/// Curve anchors: a raw percentage of 14 maps to 50 and 35 maps to 80, with 0 staying 0 and
		/// 100 staying 100.
		/// </summary>
		private int Threshold_upper_Required = 80;
		private int Threshold_lower_required = 50;
		
		private int Threshold_upper_Actual = 35;
		private int Threshold_lower_Actual = 14;
		
		public abmBioLayerNeuralScore(MatchingEngineLayer abmbiln1)
		{ abmbiln = abmbiln1; }
		
		/// <summary>
		/// Position 0 counts 6 times, positions 3 and 5 count 4 times, positions 1, 2, 4 and 6
		/// count 3 times, and the rest once. With TNS, a raw 266020 gives 266020*100/760057 = 35
		/// after integer division, which maps to 80.
		/// </summary>
		internal int getScore(ImageLibrary70.abmBioLayerBioTemplate c1,ImageLibrary70.abmBioLayerBioTemplate c2,int [] bound,MatchingEngineTraining70.abmBioLayerNeuralGapArray  abmtga)
		{
			int M1 = c1.getM();
			int M2 = c2.getM();
			M = Math.Min( M1 , M2 );
			
			int s1 , s2;
			int sum = 0;
			int r = 0;
			// When M is 2 or less the loop does not run and the sum stays 0.
			for(int k = 0 ; k < M - 2; k ++)
			{
				s1 = c1.get(k);
				s2 = c2.get(k);
				r = compareInt(s1 , s2 , k , bound , abmtga);
				sum = sum + r;
				
				if(k == 0)
				{ sum = sum + 5 * r; }
				else if( k == 3 || k == 5)
				{ sum = sum + 3 * r; }
				else if( k == 1 || k == 2 || k == 4 || k == 6)
				{ sum = sum + 2 * r; }
			}
			
			bool isRelative = (abmbiln.getUseRelativeScore() == 1);
			
			if(!isRelative)
			{ return sum; }
			
	
	
			if(isTNS)
			{
				// The 100L makes the product 64-bit, so a large sum does not overflow before the
				// division.
				if ( MaxScore > 0 ) sum = (int) (sum * 100L/ MaxScore);
				if( sum > 100) sum = 100;
				return  TNSScore(sum); 
			}
			
			
			// The divisor is c1 scored against itself, where every difference is zero.
			MaxScore = getMaxScore(M , c1 , bound , abmtga);
			if ( MaxScore > 0 ) sum = (int) (sum * 100L/ MaxScore);
			if( sum > 100) sum = 100;
			return  sum;
		}
		
		/// <summary>
		/// Below 14 the value scales by 50/14; from 14 to 34 it rises from 50 by 30/21 per step;
		/// from 35 up it rises from 80 by 20/65 per step. For example, x=24 gives 50+30/21*10 =
		/// 64.28, truncated to 64.
		/// </summary>
		private int TNSScore(int x)
		{
			if(x < 0) x = 0;
			if(x > 100) x = 100;
			
			
			if( x < Threshold_lower_Actual) return TNSScore_low(  x );
			if( x < Threshold_upper_Actual) return TNSScore_middle(  x );
			return TNSScore_high( x );
		}
		
		private int TNSScore_low(int x)
		{
			double y ;
			
			y = 0.0  + Threshold_lower_required /((double)Threshold_lower_Actual) * x;
			
			return ( int ) y;
		}
		
		private int TNSScore_middle(int x)
		{
			double y ;
			
			y =	Threshold_lower_required    + 
			( Threshold_upper_Required - Threshold_lower_required) /((double)(Threshold_upper_Actual - Threshold_lower_Actual)) * ( x - Threshold_lower_Actual );
			
			return ( int ) y;			
		}
		
		private int TNSScore_high(int x)
		{
			double y ;
			
			y = Threshold_upper_Required + 
				  (  100 - Threshold_upper_Required ) /((double)( 100 - Threshold_upper_Actual ) ) * ( x - Threshold_upper_Actual );	
			return ( int ) y;
		}
		
		private int getMaxScore(int  M, ImageLibrary70.abmBioLayerBioTemplate c1,int [] bound,MatchingEngineTraining70.abmBioLayerNeuralGapArray  abmtga)
		{
			int maxScore = 0;
			int s1 , s2;		
			int r = 0;
			for(int k = 0 ; k < M - 2; k ++)
			{
				s1 = c1.get(k);
				s2 = s1;
				r = compareInt(s1 , s2 , k , bound , abmtga);
				maxScore = maxScore + r;
				
				if(k == 0)
				{ maxScore = maxScore + 5 * r; }
				else if( k == 3 || k == 5)
				{ maxScore = maxScore + 3 * r; }
				else if( k == 1 || k == 2 || k == 4 || k == 6)
				{ maxScore = maxScore + 2 * r; }
			}
			
			return maxScore;
		}
		
		/// <summary>
		/// Returns its input unchanged; compareInt_old passes its sum through it.
		/// </summary>
		private int modify(int sum , int k)
		{ return sum ; }
		
		private int modify_old1(int sum , int k)
		{
			return (int)Math.Pow(2,sum/2)/10;
		}
		
		/// <summary>
		/// Weights positions 0 to 4 by 10 down to 6 and positions 5 to 9 by 1, halves position 10,
		/// and gives 0 beyond that.
		/// </summary>
		private int  modify_old(int sum , int k)
		{
		
    			if( k == 0 ) return sum * 10;
    			if( k == 1 ) return sum * 9;
			if( k == 2 ) return sum * 8;
			if( k == 3 ) return sum * 7;
			if( k == 4 ) return sum * 6;
			if( k == 5 ) return sum;
			if( k == 6 ) return sum;
			if( k == 7 ) return sum;
			if( k == 8 ) return sum;
			if( k == 9 ) return sum;
			if( k == 10) return sum/2;
			return 0;		
		}
		
		/// <summary>
		/// result1 adds 2 for each j from 0 to 10 where d fits within j tenths of bound[k], so it
		/// ranges from 1 to 23. result2 doubles for each tenth of getYMax(k,a) that d fits in,
		/// ranging from 1 to 2048, where a is the integer mean of the two values. With d=0 and
		/// nonnegative limits the result is 23+2048=2071.
		/// </summary>
		private int compareInt(int i1 , int i2, int k, int[] bound, MatchingEngineTraining70.abmBioLayerNeuralGapArray  abmtga )
		{
			
			int d = Math.Abs(i1 - i2);
			int a = ( i1 + i2 )/2;
			int result1 = 1;
			int score1 = 2;
			
			for (int j=10; j>=0; j--)
			{
			    if (d<= bound[k]*j/10)
			    {
			    	result1 += score1;
			    }
			}
			
			int result2 = 1;
			int multiple2 = 2;
			for (int j=10; j>=0; j--)
			{
			    if (d<= abmtga.getYMax(k,a) * j/10)
			    {
			    	result2 *= multiple2;
			    }
			}		
			return result1 + result2;
		}
		
		/// <summary>
		/// Additive form: 1 per fitting tenth of the bound and 2 per fitting tenth of the gap
		/// maximum, so at most 11+22=33 before modify.
		/// </summary>
		private int compareInt_old(int i1 , int i2, int k, int[] bound, MatchingEngineTraining70.abmBioLayerNeuralGapArray  abmtga )
		{
			
			int d = Math.Abs(i1 - i2);
			int a = ( i1 + i2 )/2;
			int result1 = 0;
			int score1 = 1;
			
			for (int j=10; j>=0; j--)
			{
			    if (d<= bound[k]*j/10)
			    {
			    	result1 += score1;
			    }
			}
			
			int result2 = 0;
			int multiple2 = 2;
			for (int j=10; j>=0; j--)
			{
			    if (d<= abmtga.getYMax(k,a) * j/10)
			    {
			    	result2 += multiple2;
			    }
			}		
			return modify(( result1 + result2 ) , k);
		}
		
	    void appendText(string s)
	    { abmbiln.appendText(s); }
	
	    void setText(string s)
	    { abmbiln.setText(s); }
					
	}
}
