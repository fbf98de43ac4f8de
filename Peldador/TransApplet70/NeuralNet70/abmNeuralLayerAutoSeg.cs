using System;

namespace Peldador.TransApplet70.NeuralNet70
{
	/// <summary>
	/// Finds the object on the normalization grid: the bounding box of the object cells, widened
	/// by the scale on every side and kept within the grid.
	/// </summary>
	class abmNeuralLayerAutoSeg
	{
		private int scale;
		private int x1, x2, y1, y2;

		public abmNeuralLayerAutoSeg() { }

		internal void setScale(int s)
		{
			scale = s;
		}

		/// <summary>
		/// normX and normY hold the column and row of each of the normS object cells of a grid normW
		/// by normH. With no object cell the box stays as it was and false is returned.
		/// </summary>
		internal bool autoSegment(int[] normX, int[] normY, int normW, int normH, int normS)
		{
			if (normS <= 0)
			{
				return false;
			}
			int xmin = normX[0], xmax = normX[0], ymin = normY[0], ymax = normY[0];
			for (int i = 1; i < normS; i++)
			{
				xmin = Math.Min(xmin, normX[i]);
				xmax = Math.Max(xmax, normX[i]);
				ymin = Math.Min(ymin, normY[i]);
				ymax = Math.Max(ymax, normY[i]);
			}
			x1 = Math.Max(0, xmin - scale);
			x2 = Math.Min(normW - 1, xmax + scale);
			y1 = Math.Max(0, ymin - scale);
			y2 = Math.Min(normH - 1, ymax + scale);
			return true;
		}

		internal int getX1() { return x1; }
		internal int getX2() { return x2; }
		internal int getY1() { return y1; }
		internal int getY2() { return y2; }
	}
}
