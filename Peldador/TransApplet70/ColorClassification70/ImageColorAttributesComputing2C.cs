namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Grey, colour and two-colour measures of an image. The calls run in the order calculate makes
	/// them, each one writing fields of the parent that the template reads: populations in percent of
	/// all pixels, averages and distances in grey levels 0..255.
	/// </summary>
	internal class ImageColorAttributesComputing2C : ImageColorAttributesComputing2CData
	{
		// colour kinds of a pixel
		private const int GREY = 0, RED = 1, GREEN = 2, BLUE = 3, YELLOW = 4;
		private const int LIGHTRED = 5, LIGHTGREEN = 6, LIGHTBLUE = 7, OTHER = 8;

		// a section distance counts when more than 1/40 of the pixels lie in the section
		private int SectionCutOff = 40;

		// grey level (r + g + b) / 3 of every pixel and of the colour pixels
		private int[] allLevel;
		private int[] colorLevel;
		// colour kind of every colour pixel, in the order of Color_*
		private int[] colorKind;
		// colour kind that makes the second colour of a two-colour image
		private int twoColorKind;

		public ImageColorAttributesComputing2C(ImageColorAttributesComputing a1) : base(a1)
		{
		}

		/// <summary>
		/// Splits the pixels into grey ones (every channel within TwocolorCutOff of the pixel's mean)
		/// and colour ones; the colour pixels also get hue, saturation and colour kind.
		/// </summary>
		internal void fillGreyArray()
		{
			int n = a.pixelsR.Length;
			int nColor = 0;
			allLevel = new int[n];
			for (int i = 0; i < n; i++)
			{
				allLevel[i] = (a.pixelsR[i] + a.pixelsG[i] + a.pixelsB[i]) / 3;
				if (!a.isGrey(a.pixelsR[i], a.pixelsG[i], a.pixelsB[i], a.TwocolorCutOff)) nColor++;
			}

			Grey_R = new int[n - nColor]; Grey_G = new int[n - nColor]; Grey_B = new int[n - nColor];
			Color_R = new int[nColor]; Color_G = new int[nColor]; Color_B = new int[nColor];
			Color_H = new int[nColor]; Color_S = new int[nColor];
			colorLevel = new int[nColor];
			colorKind = new int[nColor];

			int iGrey = 0, iColor = 0;
			for (int i = 0; i < n; i++)
			{
				int r = a.pixelsR[i], g = a.pixelsG[i], b = a.pixelsB[i];
				if (a.isGrey(r, g, b, a.TwocolorCutOff))
				{
					Grey_R[iGrey] = r; Grey_G[iGrey] = g; Grey_B[iGrey] = b;
					iGrey++;
				}
				else
				{
					Color_R[iColor] = r; Color_G[iColor] = g; Color_B[iColor] = b;
					Color_H[iColor] = hsi.getHue(r, g, b);
					Color_S[iColor] = hsi.getSaturation(r, g, b);
					colorLevel[iColor] = allLevel[i];
					colorKind[iColor] = getKind(r, g, b, Color_H[iColor]);
					iColor++;
				}
			}
		}

		/// <summary>
		/// Distances of the grey levels to the edge levels, over all pixels and over the colour
		/// pixels, and how far the colour pixels lie from grey.
		/// </summary>
		internal void colorDistance()
		{
			a.avgDistanceFrom0_2   = distance_to_0_2sections(allLevel, 0);
			a.avgDistanceFrom255_2 = distance_to_256_2sections(allLevel, 0);
			a.avgDistanceFrom0_3   = distance_in_section(allLevel, 0, 64, 0);
			a.avgDistanceFrom128_3 = distance_in_section(allLevel, 63, 192, 128);
			a.avgDistanceFrom255_3 = distance_in_section(allLevel, 191, 256, 255);

			long sum = 0;
			for (int i = 0; i < Color_R.Length; i++)
			{
				sum += ImageColorAttributesComputingBW.deviation(Color_R[i], Color_G[i], Color_B[i]);
			}
			a.colorDeviation_Nongray = Color_R.Length == 0 ? 0 : (int) (sum / Color_R.Length);

			a.avgDistanceFrom0_2_Nongray   = distance_to_0_2sections(colorLevel, 0);
			a.avgDistanceFrom255_2_Nongray = distance_to_256_2sections(colorLevel, 0);
			a.avgDistanceFrom0_3_Nongray   = distance_in_section(colorLevel, 0, 64, 0);
			a.avgDistanceFrom128_3_Nongray = distance_in_section(colorLevel, 63, 192, 128);
			a.avgDistanceFrom255_3_Nongray = distance_in_section(colorLevel, 191, 256, 255);
		}

		/// <summary>
		/// Share of each colour kind, and of grey, in percent of all pixels.
		/// </summary>
		internal void colorPopulation()
		{
			int[] count = countKinds(colorKind);
			int n = a.pixelsR.Length;
			a.redPopulation        = percent(count[RED], n);
			a.greenPopulation      = percent(count[GREEN], n);
			a.bluePopulation       = percent(count[BLUE], n);
			a.yellowPopulation     = percent(count[YELLOW], n);
			a.lightRedPopulation   = percent(count[LIGHTRED], n);
			a.lightGreenPopulation = percent(count[LIGHTGREEN], n);
			a.lightBluePopulation  = percent(count[LIGHTBLUE], n);
			a.otherPopulation      = percent(count[OTHER], n);
			a.greyPopulation       = percent(Grey_R.Length, n);
		}

		/// <summary>
		/// Channel averages of all pixels and of the colour pixels, the channel spreads of the colour
		/// pixels, and their hue and saturation spreads.
		/// </summary>
		internal void colorAverage()
		{
			a.rAvg = getAvg(a.pixelsR);
			a.gAvg = getAvg(a.pixelsG);
			a.bAvg = getAvg(a.pixelsB);

			a.rNonGreyAvg = getAvg(Color_R);
			a.gNonGreyAvg = getAvg(Color_G);
			a.bNonGreyAvg = getAvg(Color_B);

			a.redNongreyDeviation   = distance_to_mean(Color_R, -1);
			a.greenNongreyDeviation = distance_to_mean(Color_G, -1);
			a.blueNongreyDeviation  = distance_to_mean(Color_B, -1);

			a.p2430_color_hue_ids_to_mean = hue_distance_to_mean(Color_H);
			a.p2530_color_sat_ids_to_mean = distance_to_mean(Color_S, -1);
		}

		/// <summary>
		/// The most common colour kind is the second colour: its pixels go to TwoC_RGB_*, the other
		/// colour pixels to Color_non_2C_RGB_*.
		/// </summary>
		internal void fill2CArray()
		{
			int[] count = countKinds(colorKind);
			twoColorKind = RED;
			for (int k = RED; k <= OTHER; k++)
			{
				if (count[k] > count[twoColorKind]) twoColorKind = k;
			}

			int n2 = count[twoColorKind];
			int nOther = colorKind.Length - n2;
			TwoC_RGB_R = new int[n2]; TwoC_RGB_G = new int[n2]; TwoC_RGB_B = new int[n2];
			Color_non_2C_RGB_R = new int[nOther]; Color_non_2C_RGB_G = new int[nOther]; Color_non_2C_RGB_B = new int[nOther];

			int i2 = 0, iOther = 0;
			for (int i = 0; i < colorKind.Length; i++)
			{
				if (colorKind[i] == twoColorKind)
				{
					TwoC_RGB_R[i2] = Color_R[i]; TwoC_RGB_G[i2] = Color_G[i]; TwoC_RGB_B[i2] = Color_B[i];
					i2++;
				}
				else
				{
					Color_non_2C_RGB_R[iOther] = Color_R[i]; Color_non_2C_RGB_G[iOther] = Color_G[i]; Color_non_2C_RGB_B[iOther] = Color_B[i];
					iOther++;
				}
			}
		}

		/// <summary>
		/// Averages and spreads of the colour pixels outside the second colour, and the channel
		/// distances of the second colour to 0 and 255.
		/// </summary>
		internal void twoColorAverage()
		{
			a.rNonGreyNon2Avg = getAvg(Color_non_2C_RGB_R);
			a.gNonGreyNon2Avg = getAvg(Color_non_2C_RGB_G);
			a.bNonGreyNon2Avg = getAvg(Color_non_2C_RGB_B);

			a.redNongreyNon2Deviation   = distance_to_mean(Color_non_2C_RGB_R, -1);
			a.greenNongreyNon2Deviation = distance_to_mean(Color_non_2C_RGB_G, -1);
			a.blueNongreyNon2Deviation  = distance_to_mean(Color_non_2C_RGB_B, -1);

			a.avgDistanceFrom0_2_2ColorR   = distance_to_0_2sections(TwoC_RGB_R, 0);
			a.avgDistanceFrom255_2_2ColorR = distance_to_256_2sections(TwoC_RGB_R, 0);
			a.avgDistanceFrom0_2_2ColorG   = distance_to_0_2sections(TwoC_RGB_G, 0);
			a.avgDistanceFrom255_2_2ColorG = distance_to_256_2sections(TwoC_RGB_G, 0);
			a.avgDistanceFrom0_2_2ColorB   = distance_to_0_2sections(TwoC_RGB_B, 0);
			a.avgDistanceFrom255_2_2ColorB = distance_to_256_2sections(TwoC_RGB_B, 0);

			a.avgDistanceFrom0_2_2Color   = (a.avgDistanceFrom0_2_2ColorR + a.avgDistanceFrom0_2_2ColorG + a.avgDistanceFrom0_2_2ColorB) / 3;
			a.avgDistanceFrom255_2_2Color = (a.avgDistanceFrom255_2_2ColorR + a.avgDistanceFrom255_2_2ColorG + a.avgDistanceFrom255_2_2ColorB) / 3;
		}

		/// <summary>
		/// Shares of the second colour, of grey and of the other colours, in percent of all pixels.
		/// </summary>
		internal void twoColorPopulation()
		{
			int n = a.pixelsR.Length;
			a.Population2     = percent(TwoC_RGB_R.Length, n);
			a.Population2Grey = percent(Grey_R.Length, n);
			a.Population2No2  = percent(Color_non_2C_RGB_R.Length, n);
		}

		/// <summary>
		/// Colour kind of a colour pixel from its hue sector (red, yellow, green, cyan, blue,
		/// magenta); pale red, green and blue are the light kinds, cyan counts as light blue and
		/// magenta as light red; a pixel too dark to name is other.
		/// </summary>
		private int getKind(int r, int g, int b, int hue)
		{
			if (System.Math.Max(r, System.Math.Max(g, b)) < 64) return OTHER;
			bool pale = min(r, g, b) >= 128;
			int sector = ((hue * 6 + 128) / 256) % 6;
			switch (sector)
			{
				case 0: return pale ? LIGHTRED : RED;
				case 1: return YELLOW;
				case 2: return pale ? LIGHTGREEN : GREEN;
				case 3: return LIGHTBLUE;
				case 4: return pale ? LIGHTBLUE : BLUE;
				default: return LIGHTRED;
			}
		}

		private int[] countKinds(int[] kinds)
		{
			int[] count = new int[OTHER + 1];
			for (int i = 0; i < kinds.Length; i++) count[kinds[i]]++;
			return count;
		}

		private int percent(int count, int n)
		{
			if (n == 0) return 0;
			return count * 100 / n;
		}

		/// <summary>
		/// Mean distance to anchor of the values strictly between low and high; 0 when no more than
		/// 1/SectionCutOff of all values lie there.
		/// </summary>
		private int distance_in_section(int[] array, int low, int high, int anchor)
		{
			long sum = 0;
			int count = 0;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] > low && array[i] < high)
				{
					sum += System.Math.Abs(array[i] - anchor);
					count++;
				}
			}
			if (count <= array.Length / SectionCutOff) return 0;
			return (int) (sum / count);
		}

		/// <summary>
		/// Mean distance of the hues (0..255, a circle) to their circular mean; 0 for no hues.
		/// </summary>
		private int hue_distance_to_mean(int[] hue)
		{
			if (hue.Length == 0) return 0;
			double x = 0, y = 0;
			for (int i = 0; i < hue.Length; i++)
			{
				double t = hue[i] * 2 * System.Math.PI / 256;
				x += System.Math.Cos(t);
				y += System.Math.Sin(t);
			}
			double m = System.Math.Atan2(y, x);
			if (m < 0) m += 2 * System.Math.PI;
			int mean = (int) (m * 256 / (2 * System.Math.PI));
			long sum = 0;
			for (int i = 0; i < hue.Length; i++)
			{
				int d = System.Math.Abs(hue[i] - mean) % 256;
				sum += System.Math.Min(d, 256 - d);
			}
			return (int) (sum / hue.Length);
		}
	}
}
