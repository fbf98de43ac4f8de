/*
 * Holds per-group R, G, B, H and S arrays for the Grey, Color, TwoC_RGB, Color_non_2C_RGB and
 * TwoC_Hue groups, plus a link to the owning ImageColorAttributesComputing. Its integer helpers
 * sum, count and average the entries above a threshold. The three distance methods report a value
 * only when more than Length / LengthCutOff entries qualify, and return 0 otherwise.
 */
namespace Peldador.TransApplet70.ColorClassification70
{

using System.Drawing;


/// <summary> represents the color of an image
/// </summary>
internal class ImageColorAttributesComputing2CData
{
	
	// the Grey
	protected int[] Grey_R;
	protected int[] Grey_G;
	protected int[] Grey_B;
	protected int[] Grey_H;
	protected int[] Grey_S;
	
	// Color
	protected int[] Color_R;
	protected int[] Color_G;
	protected int[] Color_B;
	protected int[] Color_H;
	protected int[] Color_S;
	
	// added on 2C
	protected int[] TwoC_RGB_R;
	protected int[] TwoC_RGB_G;
	protected int[] TwoC_RGB_B;
	protected int[] TwoC_RGB_H;
	protected int[] TwoC_RGB_S;
	
	// removed 2C
	protected int[] Color_non_2C_RGB_R;
	protected int[] Color_non_2C_RGB_G;
	protected int[] Color_non_2C_RGB_B;
	protected int[] Color_non_2C_RGB_H;
	protected int[] Color_non_2C_RGB_S;
	
	// TwoC has hue, heavy saturation 
	protected int[] TwoC_Hue_R;
	protected int[] TwoC_Hue_G;
	protected int[] TwoC_Hue_B;
	protected int[] TwoC_Hue_H;
	protected int[] TwoC_Hue_S;
	
	// the parent
	protected ImageColorAttributesComputing a;
	
	// added on 4-22-2004
	private int LengthCutOff = 40;
	
	protected HSI hsi = new HSI();
	
	public ImageColorAttributesComputing2CData(ImageColorAttributesComputing a1)
	{
		this.a = a1;
	}
	
	// utility functions
	internal long getSum(int[] array)
	{
		int i = 0;
		long tmpSum = 0;
		
		for (i = 0; i < array.Length; i++)
		{
			tmpSum += array[i];
		}
		
		return tmpSum;
	}
	
	internal int getAvg(int[] array)
	{
		// An empty array yields 0 instead of dividing by zero. The average is truncated by integer
		// division, so {1, 2} gives 1.
		if (array.Length == 0)
			return 0;
		else
			return (int) (getSum(array) / array.Length);
	}
	
	internal long getSum(int[] array, int threshold)
	{
		int i = 0;
		long tmpSum = 0;
		
		for (i = 0; i < array.Length; i++)
		{
			// Only values strictly above threshold count, so an entry equal to threshold is left
			// out, here and in getCount.
			if (array[i] > threshold)
			{
				tmpSum += array[i];
			}
		}
		
		return tmpSum;
	}
	
	internal int getCount(int[] array, int threshold)
	{
		int i = 0;
		int tmpCount = 0;
		
		for (i = 0; i < array.Length; i++)
		{
			if (array[i] > threshold)
			{
				tmpCount++;
			}
		}
		
		return tmpCount;
	}
	
	internal int getAvg(int[] array, int threshold)
	{
		int count = getCount(array, threshold);
		
		// Example: {2, 5, 9} with threshold 3 counts 5 and 9, so the sum is 14 and the result 7.
		// If no entry qualifies, the result is 0.
		if (count == 0)
			return 0;
		else
			return (int) (getSum(array, threshold) / count);
	}
	
	protected int min(int a, int b, int c)
	{
		return System.Math.Min(a, System.Math.Min(b, c));
	}
	
	// color distance 4 6 2003
	protected int distance_to_0_2sections(int[] array, int threshold)
	{
		int i = 0;
		int tmpCount = 0;
		int tmpSum = 0;
		
		for (i = 0; i < array.Length; i++)
		{
			// The range is open at both ends, so 128 belongs to neither this method nor
			// distance_to_256_2sections. With 100 entries the cutoff is 100 / 40 = 2, so at least
			// 3 entries must fall in range or the result is 0.
			if (array[i] > threshold && array[i] < 128)
			{
				tmpSum += array[i];
				tmpCount += 1;
			}
		}
		
		//old: if the avg is greater than certain % of total pixels
		//new: the count greater than certain % of total pixeles
		if (tmpCount <= array.Length / LengthCutOff)
			return 0;
		else
			return tmpSum / tmpCount;
	}
	
	protected int distance_to_256_2sections(int[] array, int threshold)
	{
		int i = 0;
		int tmpCount = 0;
		int tmpSum = 0;
		
		for (i = 0; i < array.Length; i++)
		{
			// modified on 4-6 2004, the greater than 128
			// original < 128
			if (array[i] > threshold && array[i] > 128)
			{
				// Values above 128 are measured from 255, so 250 adds 5 and 200 adds 55, and those
				// two alone average 30.
				tmpSum += 255 - array[i];
				tmpCount += 1;
			}
		}
		
		if (tmpCount <= array.Length / LengthCutOff)
			return 0;
		else
			return tmpSum / tmpCount; // entire image
	}
	
	protected int distance_to_mean(int[] array, int threshold)
	{
		int i = 0;
		long tmpCount = 0;
		long tmpSum = 0;
		
		// The mean uses the same threshold as the loop, so the result is the mean absolute
		// deviation of the qualifying entries. For {2, 6} with threshold 0 the mean is 4, each
		// entry is 2 away, and the result is 2.
		int tmpAvg = this.getAvg(array, threshold);
		
		for (i = 0; i < array.Length; i++)
		{
			if (array[i] > threshold)
			{
				tmpSum += System.Math.Abs(tmpAvg - array[i]);
				tmpCount += 1;
			}
		}
		
		if (tmpCount <= array.Length / LengthCutOff)
			return 0;
		else
			return (int) tmpSum / (int) tmpCount; // entire image
	}
}
}
