/*
 * Sorts RGB values into coarse colour classes in two separate ways. getColor cuts each channel
 * into four bands of 64 and packs the three band indexes into one code from 0 to 63.
 * getColorSignature64_in_1_10th_percent turns the codes of parallel r, g, b arrays into a
 * per-mille histogram. Each of the 64 isXYZ methods instead tests whether one pixel lies within
 * cutOff of a single reference colour built from the levels 32, 96, 160 and 224, and cutOff is the
 * only state they share. getSum and getCount feed getAvg, which feeds getAvgDistance_to_mean; no
 * method writes a field, so calls need no order.
 */
using System;
using Peldador.TransApplet70.ImagePreProcessing70;
using System.Drawing;
using System.Drawing.Imaging;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ReductionFilter70;
namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Summary description for IsAcolor2.
	/// </summary>
	public class IsAcolor2
	{
		/// <summary>
		/// I0 to I3 hold the same four levels as the K0 to K3 constants declared inside each isXYZ
		/// method, each the centre of one 64-wide band.
		/// </summary>
		private const int I0 = 32;
		private const int I1 = 96;
		private const int I2 = 160;
		private const int I3 = 224;
		/// <summary>
		/// Half-width of the match box used by every isXYZ method. The test rejects only a distance
		/// strictly greater than cutOff, so the box is inclusive. With centres 64 apart and cutOff
		/// 32, neighbouring boxes share their edge value: 64 is exactly 32 from both 32 and 96, so
		/// it matches both levels.
		/// </summary>
		int cutOff = 32;
		public IsAcolor2()
		{
		}

		// get the color code...
		internal int getColor(int r, int g, int b)
		{
			// Integer division by 64 maps 0..63 to 0, 64..127 to 1, 128..191 to 2 and 192..255 to
			// 3. C# division truncates toward zero, so -1..-63 also give 0.
			int cutLine = 64;
				int bb = b/cutLine;
				int gg = g/cutLine;
				int rr = r/cutLine;
				// Packs the band indexes as base-4 digits in red, green, blue order. For example
				// r=200, g=100, b=30 gives rr=3, gg=1, bb=0, so the code is 3*16+1*4+0=52. Inputs
				// above 255 give a band of 4 or more, and the code then leaves the range 0..63.
				return rr * 16 + gg * 4 + bb + 0;			
		}// getColor
		/// <summary>
		/// The share of the pixels in each of the 64 colour codes of getColor, in tenths of a percent.
		/// </summary>
		internal int[] getColorSignature64_in_1_10th_percent(int[] r, int[] g, int[] b)
		{
			// Every bin stays 0 when there are no pixels, so an empty input returns an all-zero
			// array rather than dividing by zero.
			int[] bins = new int[64];
			// Parallel arrays of unequal length are read only up to the shortest one; any extra
			// entries are ignored.
			int n = Math.Min(r.Length, Math.Min(g.Length, b.Length));
			if(n == 0) return bins;
			// Counts are kept as long so that count*1000 cannot overflow int on large images
			// before the division.
			long[] count = new long[64];
			// A code outside 0..63, from a channel value of 256 or more, would index past the
			// array and throw IndexOutOfRangeException.
			for(int i = 0; i < n; i++) count[getColor(r[i], g[i], b[i])]++;
			// Integer division rounds each share down. For example, 2 of 3 pixels give 2*1000/3 =
			// 666, so the bins can add up to slightly less than 1000.
			for(int k = 0; k < 64; k++) bins[k] = (int)(count[k] * 1000 / n);
			return bins;
		}
		internal int getSum(int[] array, int threshold)
		{
			int i = 0;
			int sum = 0;
			// Only entries strictly greater than threshold are added, so a threshold of 0 skips
			// zeros and negatives. The running total is an int and wraps on very large sums.
			for(i = 0; i < array.Length; i++) if(array[i] > threshold) sum+= array[i];
			return sum;
		}
		internal int getCount(int[] array, int threshold)
		{
			int i = 0;
			int count = 0;
			// Uses the same strict test as getSum, so getAvg divides a sum by the count of exactly
			// the entries that went into it.
			for(i = 0; i < array.Length; i++) if(array[i] > threshold) count ++; 
			return count;
		}
		internal int getAvg(int[] array, int threshold)
		{
			// An empty array, or one with no entry above threshold, returns 0 here rather than
			// dividing by zero.
			int count = getCount(array, threshold);
			if(count==0) return 0;
			else return getSum(array,threshold)/count;
		}
		internal int getAvgDistance_to_mean(int[] array, int threshold)
		{
		  int i = 0;
		  long sum = 0;
		  long count = 0;
		  // The mean comes from getAvg and is already rounded down. For example, [5, 0, 12] with
		  // threshold 0 gives sum 17, count 2 and mid 8.
		  int mid = getAvg(array,threshold);
		  for(i = 0; i < array.Length;i++) if(array[i] > threshold)
		  {
			  // Continuing the example: |8-5| + |8-12| = 3 + 4 = 7 over the two kept entries. The
			  // entry 0 is skipped because it is not above the threshold.
			  sum += System.Math.Abs(mid-array[i]);
			  count ++;			  
		  }
		  // Returns 0 when no entry passes the threshold. Otherwise the casts narrow sum and count
		  // to int before dividing, so 7/2 gives 3.
		  if(count <= 0) return 0;
		  else return (int)sum/(int)count ;
		}
		internal bool is000(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// Color.FromArgb only stores the reference colour here, and its R, G and B properties
			// read the three levels back. All K values lie in 0..255, so the call never rejects
			// them.
			Color c000 = Color.FromArgb(K0,K0,K0);
			// A pixel matches only if all three channels lie within cutOff of the centre. Here
			// that is 0..64 on each channel, a cube 65 values wide around (32,32,32). The test
			// does not use getColor, so a channel of exactly 64 matches this method even though
			// getColor puts it in band 1.
			if(
				Math.Abs(r-c000.R) > cutOff
				||
				Math.Abs(g-c000.G) > cutOff
				||
				Math.Abs(b-c000.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is001(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// The three digits in each method name pick, in red, green, blue order, which of
			// K0..K3 the reference colour uses. Here blue moves to K1, so blue must lie in 64..128
			// while red and green stay in 0..64.
			Color c001 = Color.FromArgb(K0,K0,K1);
			if(
				Math.Abs(r-c001.R) > cutOff
				||
				Math.Abs(g-c001.G) > cutOff
				||
				Math.Abs(b-c001.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is002(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c002 = Color.FromArgb(K0,K0,K2);
			if(
				Math.Abs(r-c002.R) > cutOff
				||
				Math.Abs(g-c002.G) > cutOff
				||
				Math.Abs(b-c002.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is003(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c003 = Color.FromArgb(K0,K0,K3);
			if(
				Math.Abs(r-c003.R) > cutOff
				||
				Math.Abs(g-c003.G) > cutOff
				||
				Math.Abs(b-c003.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is010(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// From this group on, the middle digit moves green. K1 = 96 accepts green in 64..128,
			// and blue is back at K0.
			Color c010 = Color.FromArgb(K0, K1,K0);
			if(
				Math.Abs(r-c010.R) > cutOff
				||
				Math.Abs(g-c010.G) > cutOff
				||
				Math.Abs(b-c010.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is011(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c011 = Color.FromArgb(K0,K1,K1);
			if(
				Math.Abs(r-c011.R) > cutOff
				||
				Math.Abs(g-c011.G) > cutOff
				||
				Math.Abs(b-c011.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is012(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c012 = Color.FromArgb(K0, K1,K2);
			if(
				Math.Abs(r-c012.R) > cutOff
				||
				Math.Abs(g-c012.G) > cutOff
				||
				Math.Abs(b-c012.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is013(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c013 = Color.FromArgb(K0,K1,K3);
			if(
				Math.Abs(r-c013.R) > cutOff
				||
				Math.Abs(g-c013.G) > cutOff
				||
				Math.Abs(b-c013.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is020(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// Green at K2 = 160 accepts 128..192, so a green of 128 also matches the K1 methods of
			// the previous group.
			Color c020 = Color.FromArgb(K0,K2,K0);
			if(
				Math.Abs(r-c020.R) > cutOff
				||
				Math.Abs(g-c020.G) > cutOff
				||
				Math.Abs(b-c020.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is021(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c021 = Color.FromArgb(K0,K2,K1);
			if(
				Math.Abs(r-c021.R) > cutOff
				||
				Math.Abs(g-c021.G) > cutOff
				||
				Math.Abs(b-c021.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is022(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c022 = Color.FromArgb(K0,K2,K2);
			if(
				Math.Abs(r-c022.R) > cutOff
				||
				Math.Abs(g-c022.G) > cutOff
				||
				Math.Abs(b-c022.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is023(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c023 = Color.FromArgb(K0,K2,K3);
			if(
				Math.Abs(r-c023.R) > cutOff
				||
				Math.Abs(g-c023.G) > cutOff
				||
				Math.Abs(b-c023.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is030(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// Green at K3 = 224 accepts 192..256, which covers the full top band up to 255 for
			// byte input.
			Color c030 = Color.FromArgb(K0,K3,K0);
			if(
				Math.Abs(r-c030.R) > cutOff
				||
				Math.Abs(g-c030.G) > cutOff
				||
				Math.Abs(b-c030.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is031(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c031 = Color.FromArgb(K0,K3,K1);
			if(
				Math.Abs(r-c031.R) > cutOff
				||
				Math.Abs(g-c031.G) > cutOff
				||
				Math.Abs(b-c031.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is032(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c032 = Color.FromArgb(K0,K3,K2);
			if(
				Math.Abs(r-c032.R) > cutOff
				||
				Math.Abs(g-c032.G) > cutOff
				||
				Math.Abs(b-c032.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is033(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c033 = Color.FromArgb(K0,K3,K3);
			if(
				Math.Abs(r-c033.R) > cutOff
				||
				Math.Abs(g-c033.G) > cutOff
				||
				Math.Abs(b-c033.B) > cutOff
				) return false;
			else return true;
		}
		
		//===========================================================
		
		internal bool is100(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// From here the first digit moves red to K1 = 96, so red must lie in 64..128. Green
			// and blue again step through the same sixteen combinations as the K0 group.
			Color c100 = Color.FromArgb(K1,K0,K0);
			if(
				Math.Abs(r-c100.R) > cutOff
				||
				Math.Abs(g-c100.G) > cutOff
				||
				Math.Abs(b-c100.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is101(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c101 = Color.FromArgb(K1,K0,K1);
			if(
				Math.Abs(r-c101.R) > cutOff
				||
				Math.Abs(g-c101.G) > cutOff
				||
				Math.Abs(b-c101.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is102(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c102 = Color.FromArgb(K1,K0,K2);
			if(
				Math.Abs(r-c102.R) > cutOff
				||
				Math.Abs(g-c102.G) > cutOff
				||
				Math.Abs(b-c102.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is103(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c103 = Color.FromArgb(K1,K0,K3);
			if(
				Math.Abs(r-c103.R) > cutOff
				||
				Math.Abs(g-c103.G) > cutOff
				||
				Math.Abs(b-c103.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is110(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c110 = Color.FromArgb(K1,K1,K0);
			if(
				Math.Abs(r-c110.R) > cutOff
				||
				Math.Abs(g-c110.G) > cutOff
				||
				Math.Abs(b-c110.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is111(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// All three channels at K1 form a grey centre, so only pixels with every channel in
			// 64..128 match.
			Color c111 = Color.FromArgb(K1,K1,K1);
			if(
				Math.Abs(r-c111.R) > cutOff
				||
				Math.Abs(g-c111.G) > cutOff
				||
				Math.Abs(b-c111.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is112(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c112 = Color.FromArgb(K1,K1,K2);
			if(
				Math.Abs(r-c112.R) > cutOff
				||
				Math.Abs(g-c112.G) > cutOff
				||
				Math.Abs(b-c112.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is113(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c113 = Color.FromArgb(K1,K1,K3);
			if(
				Math.Abs(r-c113.R) > cutOff
				||
				Math.Abs(g-c113.G) > cutOff
				||
				Math.Abs(b-c113.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is120(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c120 = Color.FromArgb(K1,K2,K0);
			if(
				Math.Abs(r-c120.R) > cutOff
				||
				Math.Abs(g-c120.G) > cutOff
				||
				Math.Abs(b-c120.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is121(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c121 = Color.FromArgb(K1,K2,K1);
			if(
				Math.Abs(r-c121.R) > cutOff
				||
				Math.Abs(g-c121.G) > cutOff
				||
				Math.Abs(b-c121.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is122(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c122 = Color.FromArgb(K1,K2,K2);
			if(
				Math.Abs(r-c122.R) > cutOff
				||
				Math.Abs(g-c122.G) > cutOff
				||
				Math.Abs(b-c122.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is123(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c123 = Color.FromArgb(K1,K2,K3);
			if(
				Math.Abs(r-c123.R) > cutOff
				||
				Math.Abs(g-c123.G) > cutOff
				||
				Math.Abs(b-c123.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is130(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c130 = Color.FromArgb(K1,K3,K0);
			if(
				Math.Abs(r-c130.R) > cutOff
				||
				Math.Abs(g-c130.G) > cutOff
				||
				Math.Abs(b-c130.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is131(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c131 = Color.FromArgb(K1,K3,K1);
			if(
				Math.Abs(r-c131.R) > cutOff
				||
				Math.Abs(g-c131.G) > cutOff
				||
				Math.Abs(b-c131.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is132(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c132 = Color.FromArgb(K1,K3,K2);
			if(
				Math.Abs(r-c132.R) > cutOff
				||
				Math.Abs(g-c132.G) > cutOff
				||
				Math.Abs(b-c132.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is133(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c133 = Color.FromArgb(K1,K3,K3);
			if(
				Math.Abs(r-c133.R) > cutOff
				||
				Math.Abs(g-c133.G) > cutOff
				||
				Math.Abs(b-c133.B) > cutOff
				) return false;
			else return true;
		}
		//===========================================================
		
		internal bool is200(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// Red at K2 = 160 accepts 128..192. Every pixel with red exactly 128 matches both this
			// group and the K1 group.
			Color c200 = Color.FromArgb(K2,K0,K0);
			if(
				Math.Abs(r-c200.R) > cutOff
				||
				Math.Abs(g-c200.G) > cutOff
				||
				Math.Abs(b-c200.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is201(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c201 = Color.FromArgb(K2,K0,K1);
			if(
				Math.Abs(r-c201.R) > cutOff
				||
				Math.Abs(g-c201.G) > cutOff
				||
				Math.Abs(b-c201.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is202(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c202 = Color.FromArgb(K2,K0,K2);
			if(
				Math.Abs(r-c202.R) > cutOff
				||
				Math.Abs(g-c202.G) > cutOff
				||
				Math.Abs(b-c202.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is203(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c203 = Color.FromArgb(K2,K0,K3);
			if(
				Math.Abs(r-c203.R) > cutOff
				||
				Math.Abs(g-c203.G) > cutOff
				||
				Math.Abs(b-c203.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is210(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c210 = Color.FromArgb(K2,K1,K0);
			if(
				Math.Abs(r-c210.R) > cutOff
				||
				Math.Abs(g-c210.G) > cutOff
				||
				Math.Abs(b-c210.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is211(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c211 = Color.FromArgb(K2,K1,K1);
			if(
				Math.Abs(r-c211.R) > cutOff
				||
				Math.Abs(g-c211.G) > cutOff
				||
				Math.Abs(b-c211.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is212(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c212 = Color.FromArgb(K2,K1,K2);
			if(
				Math.Abs(r-c212.R) > cutOff
				||
				Math.Abs(g-c212.G) > cutOff
				||
				Math.Abs(b-c212.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is213(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c213 = Color.FromArgb(K2,K1,K3);
			if(
				Math.Abs(r-c213.R) > cutOff
				||
				Math.Abs(g-c213.G) > cutOff
				||
				Math.Abs(b-c213.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is220(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c220 = Color.FromArgb(K2,K2,K0);
			if(
				Math.Abs(r-c220.R) > cutOff
				||
				Math.Abs(g-c220.G) > cutOff
				||
				Math.Abs(b-c220.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is221(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c221 = Color.FromArgb(K2,K2,K1);
			if(
				Math.Abs(r-c221.R) > cutOff
				||
				Math.Abs(g-c221.G) > cutOff
				||
				Math.Abs(b-c221.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is222(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// The grey centre at 160 accepts pixels with every channel in 128..192.
			Color c222 = Color.FromArgb(K2,K2,K2);
			if(
				Math.Abs(r-c222.R) > cutOff
				||
				Math.Abs(g-c222.G) > cutOff
				||
				Math.Abs(b-c222.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is223(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c223 = Color.FromArgb(K2,K2,K3);
			if(
				Math.Abs(r-c223.R) > cutOff
				||
				Math.Abs(g-c223.G) > cutOff
				||
				Math.Abs(b-c223.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is230(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c230 = Color.FromArgb(K2,K3,K0);
			if(
				Math.Abs(r-c230.R) > cutOff
				||
				Math.Abs(g-c230.G) > cutOff
				||
				Math.Abs(b-c230.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is231(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c231 = Color.FromArgb(K2,K3,K1);
			if(
				Math.Abs(r-c231.R) > cutOff
				||
				Math.Abs(g-c231.G) > cutOff
				||
				Math.Abs(b-c231.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is232(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c232 = Color.FromArgb(K2,K3,K2);
			if(
				Math.Abs(r-c232.R) > cutOff
				||
				Math.Abs(g-c232.G) > cutOff
				||
				Math.Abs(b-c232.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is233(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c233 = Color.FromArgb(K2,K3,K3);
			if(
				Math.Abs(r-c233.R) > cutOff
				||
				Math.Abs(g-c233.G) > cutOff
				||
				Math.Abs(b-c233.B) > cutOff
				) return false;
			else return true;
		}
		
		//=======================
		

		internal bool is300(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// Red at K3 = 224 accepts 192..256. For byte input this covers the whole band 192..255
			// that getColor labels 3.
			Color c300 = Color.FromArgb(K3,K0,K0);
			if(
				Math.Abs(r-c300.R) > cutOff
				||
				Math.Abs(g-c300.G) > cutOff
				||
				Math.Abs(b-c300.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is301(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c301 = Color.FromArgb(K3,K0,K1);
			if(
				Math.Abs(r-c301.R) > cutOff
				||
				Math.Abs(g-c301.G) > cutOff
				||
				Math.Abs(b-c301.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is302(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c302 = Color.FromArgb(K3,K0,K2);
			if(
				Math.Abs(r-c302.R) > cutOff
				||
				Math.Abs(g-c302.G) > cutOff
				||
				Math.Abs(b-c302.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is303(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c303 = Color.FromArgb(K3,K0,K3);
			if(
				Math.Abs(r-c303.R) > cutOff
				||
				Math.Abs(g-c303.G) > cutOff
				||
				Math.Abs(b-c303.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is310(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c310 = Color.FromArgb(K3,K1,K0);
			if(
				Math.Abs(r-c310.R) > cutOff
				||
				Math.Abs(g-c310.G) > cutOff
				||
				Math.Abs(b-c310.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is311(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c311 = Color.FromArgb(K3,K1,K1);
			if(
				Math.Abs(r-c311.R) > cutOff
				||
				Math.Abs(g-c311.G) > cutOff
				||
				Math.Abs(b-c311.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is312(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c312 = Color.FromArgb(K3,K1,K2);
			if(
				Math.Abs(r-c312.R) > cutOff
				||
				Math.Abs(g-c312.G) > cutOff
				||
				Math.Abs(b-c312.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is313(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c313 = Color.FromArgb(K3,K1,K3);
			if(
				Math.Abs(r-c313.R) > cutOff
				||
				Math.Abs(g-c313.G) > cutOff
				||
				Math.Abs(b-c313.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is320(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c320 = Color.FromArgb(K3,K2,K0);
			if(
				Math.Abs(r-c320.R) > cutOff
				||
				Math.Abs(g-c320.G) > cutOff
				||
				Math.Abs(b-c320.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is321(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c321 = Color.FromArgb(K3,K2,K1);
			if(
				Math.Abs(r-c321.R) > cutOff
				||
				Math.Abs(g-c321.G) > cutOff
				||
				Math.Abs(b-c321.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is322(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c322 = Color.FromArgb(K3,K2,K2);
			if(
				Math.Abs(r-c322.R) > cutOff
				||
				Math.Abs(g-c322.G) > cutOff
				||
				Math.Abs(b-c322.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is323(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c323 = Color.FromArgb(K3,K2,K3);
			if(
				Math.Abs(r-c323.R) > cutOff
				||
				Math.Abs(g-c323.G) > cutOff
				||
				Math.Abs(b-c323.B) > cutOff
				) return false;
			else return true;
		}
		
		internal bool is330(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c330 = Color.FromArgb(K3,K3,K0);
			// Red and green both at 224 with blue at 32 accept the corner where red and green are
			// 192 or more and blue is 64 or less.
			if(
				Math.Abs(r-c330.R) > cutOff
				||
				Math.Abs(g-c330.G) > cutOff
				||
				Math.Abs(b-c330.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is331(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c331 = Color.FromArgb(K3,K3,K1);
			if(
				Math.Abs(r-c331.R) > cutOff
				||
				Math.Abs(g-c331.G) > cutOff
				||
				Math.Abs(b-c331.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is332(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			Color c332 = Color.FromArgb(K3,K3,K2);
			if(
				Math.Abs(r-c332.R) > cutOff
				||
				Math.Abs(g-c332.G) > cutOff
				||
				Math.Abs(b-c332.B) > cutOff
				) return false;
			else return true;
		}
		internal bool is333(int r, int g, int b)
		{
			const int K0 = 32, K1 =96,K2 =160,K3 =224;
			// The top corner of the grid accepts pixels with all channels at 192 or more. A
			// channel value of exactly 192 also matches the matching K2 method.
			Color c333 = Color.FromArgb(K3,K3,K3);
			if(
				Math.Abs(r-c333.R) > cutOff
				||
				Math.Abs(g-c333.G) > cutOff
				||
				Math.Abs(b-c333.B) > cutOff
				) return false;
			else return true;
		}

	}
}
