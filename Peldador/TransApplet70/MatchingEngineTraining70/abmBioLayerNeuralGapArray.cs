using System;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	/// <summary>
	/// For each template position and each band of values, the largest difference allowed between
	/// two matching values. Untrained it holds defaults; training replaces them with the largest
	/// difference seen between known-matching pairs.
	/// </summary>
	public class abmBioLayerNeuralGapArray
	{
		/// <summary>
		/// Values are grouped in bands of BandWidth; a value beyond the last band uses the last one.
		/// </summary>
		internal const int BandWidth = 16;
		internal const int NumberOfBands = 64;
		
		private int M;
		private int[][] yMax;
		
		public abmBioLayerNeuralGapArray(int M1)
		{
			M = M1;
			yMax = new int[M][];
			for (int k = 0; k < M; k++)
			{
				yMax[k] = new int[NumberOfBands];
				for (int b = 0; b < NumberOfBands; b++)
					yMax[k][b] = getDefault(k);
			}
		}
		
		/// <summary>
		/// The largest difference allowed at position k between values whose mean is a; 0 for a
		/// position outside the array.
		/// </summary>
		public int getYMax(int k, int a)
		{
			if (k < 0 || k >= M) return 0;
			int v = yMax[k][getBand(a)];
			return v < 0 ? 0 : v;
		}
		
		/// <summary>
		/// Forgets every band, before the differences of a new training are added.
		/// </summary>
		internal void clearAll()
		{
			for (int k = 0; k < M; k++)
				for (int b = 0; b < NumberOfBands; b++)
					yMax[k][b] = -1;
		}
		
		/// <summary>
		/// Adds the difference d between two matching values with mean a at position k.
		/// </summary>
		internal void learn(int k, int a, int d)
		{
			int b = getBand(a);
			if (d > yMax[k][b]) yMax[k][b] = d;
		}
		
		/// <summary>
		/// A band no pair reached takes the largest difference learnt at its position.
		/// </summary>
		internal void fillUnseen()
		{
			for (int k = 0; k < M; k++)
			{
				int max = 0;
				for (int b = 0; b < NumberOfBands; b++)
					if (yMax[k][b] > max) max = yMax[k][b];
				for (int b = 0; b < NumberOfBands; b++)
					if (yMax[k][b] < 0) yMax[k][b] = max;
			}
		}
		
		private int getBand(int a)
		{
			if (a < 0) a = 0;
			int b = a / BandWidth;
			if (b >= NumberOfBands) b = NumberOfBands - 1;
			return b;
		}
		
		/// <summary>
		/// Untrained difference allowed at position k, after the signature layout: the summary
		/// values 0..6, the colour template 7..118 and the grid cells from 119. Measured on frames
		/// of generated scenes: frames of one scene differ by at most about 5 in the summary, 2 in
		/// the colour template and 22 in the grid at nine positions out of ten, frames of
		/// different scenes by a median of 31, 6 and 48.
		/// </summary>
		internal static int getDefault(int k)
		{
			if (k <= 6) return 16;
			if (k <= 118) return 8;
			return 64;
		}
	}
}
