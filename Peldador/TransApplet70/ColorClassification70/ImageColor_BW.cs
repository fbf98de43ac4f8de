/*
 * First stage of ImageColor.getColor: it decides whether the page is black and white (1) or
 * greyscale (2), or passes with -1 to ImageColor_2C. Two shortcuts come first: a zero deviation
 * from grey, or a grey count of 99 or more, decides at once by checking offsets 2, 3 and 4.
 * Otherwise a chain of isNotGrey_step checks, run in a fixed order, returns -1 as soon as any of
 * them sees color. A page that survives the chain and looks black, white or grey is put to a final
 * vote. Trace codes go into colorArray[1] or colorArray[2], and isNotGrey_step5 also copies the
 * seven color counts into colorArray[3] to [9], which the next stage may overwrite.
 */
namespace Peldador.TransApplet70.ColorClassification70 {
	using System;
	/// <summary>
	/// this class will determine if 
	/// 1) image is a 2C B&W
	/// 2) image is a B&W color
	/// </summary>
	internal class ImageColor_BW {
		/// <summary>
		/// The owning ImageColor; every check reads its theArray, startIndex and loaded color
		/// fields.
		/// </summary>
		private ImageColor a;
		// Parameters for B&W
		int Parameter_N0_deviation_from_grey = 20;
		/// <summary>
		/// The tuning values are passed one to each step in getColor, so changing one moves only
		/// that step's cut-off.
		/// </summary>
		int Parameter_N1_close_to_0_128_255 = 50;
		int Parameter_N2_R_eq_G_eq_B = 10;
		int Parameter_N2A_R_eq_G_eq_B_non_grey = 45;
		int Parameter_N3_R_eq_G_eq_B_non_grey_non_2c = 25;
		int Parameter_N4_RGB_deviations_non_grey = 60;
		int Parameter_N5_number_of_color_non_grey = 1;


		public ImageColor_BW(ImageColor a1) {
			a = a1;
		}
		/// <summary>
		/// Returns 1, 2 or -1; only -1 lets ImageColor go on to the two-color stage.
		/// </summary>
		internal int getColor(int iCode) {
			// Offset 4 must stay at or below this for a page to count as pure black and white:
			// offsets 2, 3, 4 of 5, 10, 20 fail because 20 > 15 and give 2.
			int deviation = 15;
			a.colorArray[1] = -100;
			// A zero deviation from grey skips every color step; the page is then only split
			// between 1 and 2.
			if (deviationFromGrayIs0()) {
				if (isAvgZero() && isAvg256() && !hasAvg128(deviation)) {
					a.colorArray[1] = -101;
					a.colorArray[0] = 1;
					return a.colorArray[0];
				} else {
					a.colorArray[2] = -102;
					return 2;
				}

			} else
				a.colorArray[1] = 103;
			// Grey at 99 or more decides the page without the step checks.
			if (a.theArray[a.startIndex + 12] >= 99) {
				if (isAvgZero() && isAvg256() && !hasAvg128(deviation)) {
					a.colorArray[1] = -104;
					return 1;
				}
				a.colorArray[2] = -105;
				return 2;

			} else {// non 1st box.
				// Each step below answers "is this not grey?"; the first one that says yes hands
				// the page on, so their order fixes which trace code is left in colorArray[1].
				if (isNotGrey_step0(Parameter_N0_deviation_from_grey)) {
					return -1;
				}
				a.colorArray[1] = -111;
				if (isNotGrey_step1(Parameter_N1_close_to_0_128_255)) {
					return -1;
				}
				a.colorArray[1] = -112;
				if (isNotGrey_step2(Parameter_N2_R_eq_G_eq_B)) {
					return -1;
				}
				a.colorArray[1] = -113;
				if (isNotGrey_step2A(Parameter_N2A_R_eq_G_eq_B_non_grey)) {
					return -1;
				}
				a.colorArray[1] = -114;
				if (isNotGrey_step3(Parameter_N3_R_eq_G_eq_B_non_grey_non_2c)) {
					return -1;
				}
				a.colorArray[1] = -115;
				if (isNotGrey_step4(Parameter_N4_RGB_deviations_non_grey)) {
					return -1;
				}
				a.colorArray[1] = -116;
				if (isNotGrey_step5(Parameter_N5_number_of_color_non_grey)) {
					return -1;
				}
				a.colorArray[1] = -120;
				// Offset 110 above 8 rejects the page here; ImageColor_2C gates on the same offset
				// with 13.
				if (isNotGrey_step6(8)) {
					return -1;
				}
				a.colorArray[1] = -120;
				// A page that is not judged black, white or grey here, or that fails isNotGrey,
				// falls through to -1.
				if (isBlackWhite()) {
					if (!isNotGrey()) { // do vote
						// The vote picks 1 for a pure black-and-white profile, and 2 when offset 4
						// is high or offsets 0 to 8 sum to 120 or less; otherwise it leaves -124
						// and returns -1.
						if (isAvgZero() && isAvg256() && !hasAvg128(deviation)) {
							a.colorArray[1] = -121;
							return 1;
						} else if (hasAvg128(deviation)) {
							a.colorArray[2] = -122;
							return 2;
						} else if (!isNotGrey2()) {
							a.colorArray[2] = -123;
							return 2;
						} else {
							a.colorArray[2] = -124;
						}
					}
				}
			}

			// Reaching here always returns -1, leaving colorArray[2] at -190 as the marker that
			// this stage did not decide.
			a.colorArray[2] = -190;
			return -1;
		}
		/// <summary>
		/// Either deviation measure below 16 is enough; it is the same as isBlackWhite(16).
		/// </summary>
		private bool isBlackWhite() {

			// Document only have Black, White or grey.
			if (a.deviation_from_gray_all_element < 16) {
				return true;
			}
			else if (a.deviation_from_gray_nongray_element < 16) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Same rule as the fixed version, with the cut-off supplied by the caller.
		/// </summary>
		private bool isBlackWhite(int threshold) {
			if (a.deviation_from_gray_all_element < threshold) {
				return true;
			}
			else if (a.deviation_from_gray_nongray_element < threshold) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// True unless offsets 2 to 6 are all below 50 and offsets 35 to 39 are all below
		/// 60.
		/// </summary>
		private bool isNotGrey() {
			// Offsets 35 to 39 are held to a limit 10 higher than offsets 2 to 6, here 60 against
			// 50.
			int threshold = 50;
			bool answer = !(a.theArray[a.startIndex + 2] < threshold && a.theArray[a.startIndex + 3] < threshold && a.theArray[a.startIndex + 4] < threshold && a.theArray[a.startIndex + 5] < threshold && a.theArray[a.startIndex + 6] < threshold && a.theArray[a.startIndex + 35] < threshold + 10 && a.theArray[a.startIndex + 36] < threshold + 10 && a.theArray[a.startIndex + 37] < threshold + 10 && a.theArray[a.startIndex + 38] < threshold + 10 && a.theArray[a.startIndex + 39] < threshold + 10);
			return answer;
		}
		/// <summary>
		/// The rule of isNotGrey() with a chosen limit; isNotGrey(50) gives the same answer.
		/// </summary>
		private bool isNotGrey(int thereshold) {
			bool answer = !(a.theArray[a.startIndex + 2] < thereshold && a.theArray[a.startIndex + 3] < thereshold && a.theArray[a.startIndex + 4] < thereshold && a.theArray[a.startIndex + 5] < thereshold && a.theArray[a.startIndex + 6] < thereshold && a.theArray[a.startIndex + 35] < thereshold + 10 && a.theArray[a.startIndex + 36] < thereshold + 10 && a.theArray[a.startIndex + 37] < thereshold + 10 && a.theArray[a.startIndex + 38] < thereshold + 10 && a.theArray[a.startIndex + 39] < thereshold + 10);
			return answer;
		}
		/// <summary>
		/// one use 3 max red - min red.
		/// </summary>
		/// <returns></returns>
		private bool isNotGrey1() {
			// Same rule as isNotGrey_step2A with a fixed threshold of 25 on offsets 14 to 16.
			int threshold = 25;// 20061001 original = 25
			int red, green, blue;
			red = a.theArray[a.startIndex + 14];
			green = a.theArray[a.startIndex + 15];
			blue = a.theArray[a.startIndex + 16];

			int max3 = System.Math.Max(red, System.Math.Max(green, blue));
			int min3 = System.Math.Min(red, System.Math.Min(green, blue));
			int avg3 = (max3 + min3) / 2;
			if (avg3 == 0) return false;
			int absStd = max3 - min3;
			if (absStd > threshold) return true;
			if (max3 + min3 == 0) return false;
			absStd = (max3 - min3) * 100 / (max3 + min3);
			if (absStd > threshold) return true;
			return false;
		}
		/// <summary>
		/// This is the last resilt for some grey jpg images.
		/// summation of 9 blocks components adds up to 120
		/// 0919.
		/// </summary>
		/// <returns></returns>
		private bool isNotGrey2() {
			// Sums offsets 0 through 8, nine values; a total above 120 counts as not grey, so on
			// the vote path only a total of 120 or less yields 2.
			int i = 0;
			int count = 0;
			int threshold = 120;
			for (i = 0; i <= 8; i++) count += a.theArray[a.startIndex + i];
			if (count > threshold) return true;
			return false;
		}

		/// <summary>
		/// Offset 0 holds the same value that ImageColor loads as deviation_from_gray_all_element;
		/// 20 or more, as called, means color.
		/// </summary>
		private bool isNotGrey_step0(int thereshold) {
			bool answer = a.theArray[a.startIndex] >= thereshold;
			return answer;

		}
		/// <summary>
		/// The step0 rule applied to offset 33, the non-grey deviation value.
		/// </summary>
		private bool isNotGrey_step0_A(int thereshold) {
			bool answer = a.theArray[a.startIndex + 33] >= thereshold;
			return answer;

		}
		/// <summary>
		/// With 50 as called, the page counts as grey only when offsets 2 to 6 are below 50 and
		/// offsets 35 to 39 are below 60.
		/// </summary>
		private bool isNotGrey_step1(int thereshold) {
			bool answer = !(a.theArray[a.startIndex + 2] < thereshold && a.theArray[a.startIndex + 3] < thereshold && a.theArray[a.startIndex + 4] < thereshold && a.theArray[a.startIndex + 5] < thereshold && a.theArray[a.startIndex + 6] < thereshold && a.theArray[a.startIndex + 35] < thereshold + 10 && a.theArray[a.startIndex + 36] < thereshold + 10 && a.theArray[a.startIndex + 37] < thereshold + 10 && a.theArray[a.startIndex + 38] < thereshold + 10 && a.theArray[a.startIndex + 39] < thereshold + 10);
			return answer;
		}

		/// <summary>
		/// Compares offsets 41 to 43 by their spread and by spread as a percentage of max + min.
		/// </summary>
		private bool isNotGrey_step2(int thereshold) {

			int red, green, blue;
			red = a.theArray[a.startIndex + 41];
			green = a.theArray[a.startIndex + 42];
			blue = a.theArray[a.startIndex + 43];

			int max3 = System.Math.Max(red, System.Math.Max(green, blue));
			int min3 = System.Math.Min(red, System.Math.Min(green, blue));

			int absStd = max3 - min3;
			if (absStd > thereshold) return true;
			if (max3 + min3 == 0) return false;
			// The percentage catches dark tints: at threshold 10, values 20, 14, 14 have spread 6
			// but 600 / 34 = 17, so they count as color, while 100, 95, 92 give 8 and 4 and stay
			// grey.
			absStd = (max3 - min3) * 100 / (max3 + min3);
			if (absStd > thereshold) return true;
			return false;

		}
		/// <summary>
		/// original 10
		/// 20060920 new = 45 version 12.2
		/// </summary>
		/// <param name="thereshold"></param>
		/// <returns></returns>
		private bool isNotGrey_step2A(int thereshold) {
			// Like isNotGrey_step2 on offsets 14 to 16, but first returns false when the integer
			// average of max and min is 0, which happens when max + min is 0 or 1.
			int red, green, blue;
			red = a.theArray[a.startIndex + 14];
			green = a.theArray[a.startIndex + 15];
			blue = a.theArray[a.startIndex + 16];

			int max3 = System.Math.Max(red, System.Math.Max(green, blue));
			int min3 = System.Math.Min(red, System.Math.Min(green, blue));
			int avg3 = (max3 + min3) / 2;
			if (avg3 == 0) return false;
			int absStd = max3 - min3;
			if (absStd > thereshold) return true;
			if (max3 + min3 == 0) return false;
			absStd = (max3 - min3) * 100 / (max3 + min3);
			if (absStd > thereshold) return true;
			return false;

		}
		/// <summary>
		/// Offset 19 decides outright when above 10 (color) or below 2 (grey); only values 2 to 10
		/// go on to the spread test on offsets 27 to 29.
		/// </summary>
		private bool isNotGrey_step3(int thereshold) {
			if (a.theArray[a.startIndex + 19] > 10) return true;
			if (a.theArray[a.startIndex + 19] < 2) return false;
			int red, green, blue;
			red = a.theArray[a.startIndex + 27];
			green = a.theArray[a.startIndex + 28];
			blue = a.theArray[a.startIndex + 29];

			int max3 = System.Math.Max(red, System.Math.Max(green, blue));
			int min3 = System.Math.Min(red, System.Math.Min(green, blue));

			int absStd = max3 - min3;
			if (absStd > thereshold) return true;
			if (max3 + min3 == 0) return false;
			absStd = (max3 - min3) * 100 / (max3 + min3);
			if (absStd > thereshold) return true;
			return false;
		}
		/// <summary>
		/// False only when all six values at offsets 23 to 25 and 30 to 32 are below the threshold,
		/// 60 as called.
		/// </summary>
		private bool isNotGrey_step4(int thereshold) {
			bool answer = !(a.theArray[a.startIndex + 23] < thereshold && a.theArray[a.startIndex + 24] < thereshold && a.theArray[a.startIndex + 25] < thereshold && a.theArray[a.startIndex + 30] < thereshold && a.theArray[a.startIndex + 31] < thereshold && a.theArray[a.startIndex + 32] < thereshold);
			return answer;
		}
		// check 2-color
		private bool isNotGrey_step5(int countLimit) {
			// Counts use a cut-off of 3, stricter than the cut-off of 1 in rgbCount; with
			// countLimit 1, two or more such counts mean color.
			int count = 0;
			int threshold = 3;
			if (a.red > threshold) count++;
			if (a.green > threshold) count++;
			if (a.blue > threshold) count++;
			if (a.yellow > threshold) count++;
			// black, white and grey
			if (a.lightred > threshold) count++;
			if (a.lightgreen > threshold) count++;
			if (a.lightblue > threshold) count++;
			// The copy into colorArray slots 3 to 9 assumes the array has at least ten slots;
			// ImageColor_2C later reuses slot 3 for its own trace codes.
			a.colorArray[3] = a.red;
			a.colorArray[4] = a.green;
			a.colorArray[5] = a.blue;
			a.colorArray[6] = a.yellow;
			a.colorArray[7] = a.lightred;
			a.colorArray[8] = a.lightgreen;
			a.colorArray[9] = a.lightblue;
			return (count > countLimit);
		}
		/// <summary>
		/// Offset 110 above countLimit means not grey.
		/// </summary>
		private bool isNotGrey_step6(int countLimit) { // V
			return a.theArray[a.startIndex + 110] > countLimit;
		}
		// Check for deviation from gray for Black and White Image
		private bool deviationFromGrayIs0() {
			// Only an exact zero qualifies; the general black-and-white test in isBlackWhite
			// allows values up to 15.
			return a.deviation_from_gray_all_element == 0;
		}

		// Check for 2-Color or Black Image
		private bool isAvgZero() {
			// The first of the three offset tests for a pure black-and-white page: offset 2 below
			// 8.
			return a.theArray[a.startIndex + 2] < 8;
		}

		/// <summary>
		/// Offset 3 must be below 15 for the page to count as black and white.
		/// </summary>
		private bool isAvg256() {
			return a.theArray[a.startIndex + 3] < 15;
		}

		/// <summary>
		/// Offset 4 above the threshold marks mid tones; any such page is answered 2 instead of 1.
		/// </summary>
		private bool hasAvg128(int threshold) {
			return a.theArray[a.startIndex + 4] > threshold;
		}

	}
}
