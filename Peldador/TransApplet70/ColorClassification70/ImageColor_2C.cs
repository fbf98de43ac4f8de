/*
 * Second stage of ImageColor.getColor, reached only when ImageColor_BW answered -1. getColor first
 * runs four gates; any of them ends the stage with -1. It then tries four direct two-color tests
 * in order and, for the first that passes, returns 4 when isBlead holds and 3 otherwise. Last
 * comes a four-check vote. Along the way it writes a negative trace code into colorArray[3] before
 * each check, so the value left there shows where the decision fell. All data comes from the
 * owning ImageColor: its theArray at startIndex and the color counts it loaded.
 */
namespace Peldador.TransApplet70.ColorClassification70 {
	/// <summary>
	/// this class will determine if 
	/// 1) image is a 2C B&W
	/// 2) image is a B&W color
	/// </summary>
	internal class ImageColor_2C {
		/// <summary>
		/// The owning ImageColor, fixed at construction; each check reads its fields at call time.
		/// </summary>
		private ImageColor a;

		/// <summary>
		/// Only some of these tuning values reach getColor; the gates at offsets 44 and 110 and the
		/// vote use literal numbers instead.
		/// </summary>
		int Parameter_N0_deviation_from_grey = 50;
		int Parameter_N1_close_to_0_128_255 = 105;
		int Parameter_N2_RGB_deviation_non_grey = 40;
		int Parameter_N3_Number_of_color = 3;
		int Parameter_N3_Number_of_colorA = 2;

		int Parameter_Y1_2C_Grey_Non2C = 60;
		int Parameter_Y2_2C_Grey_percentageA = 11;
		int Parameter_Y2_2C_Grey_percentageB = 90;
		int Parameter_Y3_RGB_Deviation_none_grey = 20;
		int Parameter_Y4_2C_Grey_percentageA = 95;
		public ImageColor_2C(ImageColor a1) {
			a = a1;

		}
		/// <summary>
		/// Returns 3, 4 or -1; -1 hands the decision back to ImageColor, which then picks 5 or 6.
		/// </summary>
		internal int getColor(int iCode) {

			a.colorArray[3] = -201;
			if (isNot2Clolor_step1(Parameter_N1_close_to_0_128_255)) {
				return -1;
			}
			a.colorArray[3] = -202;
			// Gate two: an offset 44 value above 40 rules out two-color, while the vote below
			// counts a value of 20 or less in its favor.
			if (a.theArray[a.startIndex + 44] > 40) {
				return -1;
			}
			a.colorArray[3] = -203;
			// With arguments 3 and 2 this gate rejects the page when at least four of the seven
			// color counts are above 2.
			if (isNot2Clolor_step3(Parameter_N3_Number_of_color, Parameter_N3_Number_of_colorA)) {
				return -1;
			}
			a.colorArray[3] = -207;
			if (isNot2Clolor_step4(13)) {
				return -1;
			}
			a.colorArray[3] = -204;
			// Passing is not enough here: the page must also satisfy the dark-image rule in
			// isNot2Clolor, or control falls through to the next test.
			if (is2Color_step1(a.twoColor,
				a.twoColor_gray,
				a.twoColor_other, Parameter_Y1_2C_Grey_Non2C)) {
				if (!isNot2Clolor()) {
					if (isBlead()) {
						a.colorArray[3] = -205;
						return 4;
					} else {
						a.colorArray[3] = -206;
						return 3;
					}
				}
			}
			a.colorArray[3] = -211;
			if (is2Color_step2(Parameter_Y2_2C_Grey_percentageA, Parameter_Y2_2C_Grey_percentageB)) {
				if (isBlead()) {
					a.colorArray[3] = -212;
					return 4;
				} else {
					a.colorArray[3] = -213;
					return 3;
				}
			}
			a.colorArray[3] = -214;
			if (is2Color_step3(Parameter_Y3_RGB_Deviation_none_grey)) {
				if (isBlead()) {
					a.colorArray[3] = -215;
					return 4;
				} else {
					a.colorArray[3] = -216;
					return 3;
				}
			}
			a.colorArray[3] = -217;
			if (is2Color_step4(Parameter_Y4_2C_Grey_percentageA)) {
				if (isBlead()) {
					a.colorArray[3] = -218;
					return 4;
				} else {
					a.colorArray[3] = -219;
					return 3;
				}
			}

			a.colorArray[3] = -220;
			a.colorArray[3] = -230;
			// Because any grey count above 60 also exceeds 50, such a grey count alone gives two
			// votes; for example grey 65 then needs only offset 44 at 20 or less, or the
			// maybe2Color_step4 test, to reach the three votes that return 4.
			int count = 0;
			if (maybe2Color_step1(60)) {
				a.colorArray[3] = -231;
				count++;
			}
			a.colorArray[3] = -232;
			if (maybe2Color_step1(50)) {
				a.colorArray[3] = -233;
				count++;
			}
			a.colorArray[3] = -234;
			if (maybe2Color_step3(20)) {
				a.colorArray[3] = -235;
				count++;
			}
			a.colorArray[3] = -236;
			if (maybe2Color_step4(a.twoColor, a.twoColor_gray, a.twoColor_other, 10)) {
				a.colorArray[3] = -237;

				count++;
			}
			a.colorArray[3] = -238;
			// The vote never yields 3; a three-vote or four-vote majority always answers 4.
			if (count > 2) {
				a.colorArray[3] = -239;
				return 4;
			}

			a.colorArray[3] = -290;
			return -1;
		}
		internal bool maybe2Color_step1(int threshold) {
			if (a.grey > threshold) return true;
			return false;
		}
		internal bool maybe2Color_step2(int tmpThreshold) {
			if (a.theArray[a.startIndex + 4] < tmpThreshold && a.theArray[a.startIndex + 5] < tmpThreshold && a.theArray[a.startIndex + 6] < tmpThreshold) return true;
			else if (a.theArray[a.startIndex + 2] < tmpThreshold && a.theArray[a.startIndex + 3] < tmpThreshold && a.theArray[a.startIndex + 3] < tmpThreshold) return true;
			return false;
		}
		/// <summary>
		/// Passes when offset 44 is at or below the given limit, the opposite side of gate two in
		/// getColor.
		/// </summary>
		internal bool maybe2Color_step3(int tmpThreshold) {
			if (a.theArray[a.startIndex + 44] <= tmpThreshold) return true;

			return false;
		}
		/// <summary>
		/// Only c2 and c2no decide: c2 below 4 or c2no above 15 fails at once.
		/// </summary>
		internal bool maybe2Color_step4(int c2, int c2grey, int c2no, int tmpThreshold) {
			// 2-color > all other color
			if (c2 < 4) return false;
			if (c2no > 15) return false;
			// For c2no below 5 the 2x test decides, since anything above 3x is also above 2x: c2 9
			// with c2no 4 passes because 9 > 8.
			if (c2no < 5) {
				if (c2 > 3 * c2no) return true;
				if (c2 > 2 * c2no) return true;
			} else if (c2no < 10) {
				if (c2 > c2no) return true;

			} else {
				if (c2 > c2no) return true;

			}
			return false;
		}
		/// <summary>
		/// Only the sum of the two-color and two-color-grey counts matters; 98 or more passes, e.g.
		/// 90 plus 8.
		/// </summary>
		internal bool is2Color_step1(int c2, int c2grey, int c2no, int threshold) {
			if (c2 + c2grey >= 98) return true;
			return false;
		}
		/// <summary>
		/// Needs exactly one color count above 1; with grey 85 and red 6 alone, the color sum 6 is
		/// not above 11, but 6 + 85 = 91 reaches the second limit of 90.
		/// </summary>
		private bool is2Color_step2(int threshold1, int threshold2) {
			if (rgbCount() == 1) {
				if (a.red + a.green + a.blue + a.lightblue + a.yellow + a.lightred + a.lightgreen > threshold1) return true;
				if (a.red + a.green + a.blue + a.lightblue + a.yellow + a.theArray[a.startIndex + 12] + a.lightred + a.lightgreen >= threshold2) return true;
				// black, white and grey
			}

			return false;
		}

		// this code is shift from isnot2Color code.
		// this code is temp code for better speed performance in later
		// stage.
		private bool is2Color_step3(int threshold) { // V
			// Offsets 23 to 25 with threshold 20: values 10, 30, 30 give minimum 10 and integer
			// average 23, below 25, so the test passes.
			int red2, green2, blue2;
			red2 = a.theArray[a.startIndex + 23];
			green2 = a.theArray[a.startIndex + 24];
			blue2 = a.theArray[a.startIndex + 25];
			int min3 = System.Math.Min(red2, System.Math.Min(green2, blue2));
			int avg3 = (red2 + green2 + blue2) / 3;
			// Check for deviation from gray for 2 color black image
			if (min3 < threshold && avg3 < 5 + threshold) return true;
			return false;
		}
		/// <summary>
		/// Passes when any one of red, green or blue plus the grey count at offset 12 exceeds the
		/// threshold, 95 as called.
		/// </summary>
		private bool is2Color_step4(int threshold) { // V
			if (a.red + a.theArray[a.startIndex + 12] > threshold) return true;
			else if (a.green + a.theArray[a.startIndex + 12] > threshold) return true;
			else if (a.blue + a.theArray[a.startIndex + 12] > threshold) return true;
			return false;// might be given a wrong answer
		}
		// check 2-color
		private bool isNot2Clolor_step1(int thereshold) {
			// Returns false only when offsets 3 to 8 are all below the threshold; any one at or
			// above it rejects two-color.
			if (a.theArray[a.startIndex + 3] < thereshold && a.theArray[a.startIndex + 4] < thereshold && a.theArray[a.startIndex + 5] < thereshold && a.theArray[a.startIndex + 6] < thereshold && a.theArray[a.startIndex + 7] < thereshold) {
				if (a.theArray[a.startIndex + 8] < thereshold) return false;
			} else
				return true;
			return true;
		}
		// Check - blacK and white are not the close to 0 or 255 = 
		private bool isNot2Clolor_step2(int thereshold) {
			// False only when offsets 23 to 25 are all below the threshold.
			if (a.theArray[a.startIndex + 23] < thereshold && a.theArray[a.startIndex + 24] < thereshold && a.theArray[a.startIndex + 25] < thereshold) {
				return false;
			}
			return true;
		}
		// Check - blacK and white are not the close to 0 or 255 = 
		private bool isNot2Clolor_step2A(int thereshold) {
			// The same check as isNot2Clolor_step2, applied to offsets 30 to 32.
			if (a.theArray[a.startIndex + 30] < thereshold && a.theArray[a.startIndex + 31] < thereshold && a.theArray[a.startIndex + 32] < thereshold) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Strictly more than countLimit color counts must exceed threshold for the page to be
		/// rejected.
		/// </summary>
		private bool isNot2Clolor_step3(int countLimit, int threshold) {
			int count = 0;
			if (a.red > threshold) count++;
			if (a.green > threshold) count++;
			if (a.blue > threshold) count++;
			if (a.yellow > threshold) count++;
			// black, white and grey
			if (a.lightred > threshold) count++;
			if (a.lightgreen > threshold) count++;
			if (a.lightblue > threshold) count++;
			return (count > countLimit);
		}
		/// <summary>
		/// Offset 110 is also tested by ImageColor_BW with a limit of 8; here the limit passed is
		/// 13.
		/// </summary>
		private bool isNot2Clolor_step4(int threshold) { // V
			return a.theArray[a.startIndex + 110] > threshold;
		}
		// check 2-color
		private bool isNot2Clolor() {
			//		max30
			//		max31
			//		max32
			int threshold = 75;
			// Check for 2-Color Dark Image
			if (a.theArray[a.startIndex + 3] < threshold && a.theArray[a.startIndex + 4] < threshold && a.theArray[a.startIndex + 5] < threshold && a.theArray[a.startIndex + 6] < threshold && a.theArray[a.startIndex + 7] < threshold) {
				// Reached only when offsets 3 to 7 are all below 75; returns false only if offset
				// 8 is also below 75 and offsets 7 and 8 together stay at or below 102.
				if (a.theArray[a.startIndex + 8] >= threshold) return true;
				int color5 = a.theArray[a.startIndex + 7] + a.theArray[a.startIndex + 8];
				if (color5 > 102) return true;
			} else
				return true;
			return false;

		}
		/// <summary>
		/// True unless offsets 2 to 8 are all below 30; a true result turns a two-color answer into
		/// 4 instead of 3.
		/// </summary>
		internal bool isBlead() { // V
			if (a.theArray[a.startIndex + 2] < 30 && a.theArray[a.startIndex + 3] < 30 && a.theArray[a.startIndex + 4] < 30 && a.theArray[a.startIndex + 5] < 30 && a.theArray[a.startIndex + 6] < 30 && a.theArray[a.startIndex + 7] < 30) {
				if (a.theArray[a.startIndex + 8] < 30) return false;
				else
					return true;
			} else
				return true;
		}
		/// <summary>
		/// Parameterized form of isBlead; with 30 it gives the same answer, and ImageColor uses it
		/// that way for its 5 or 6 fallback.
		/// </summary>
		internal bool isBlead(int threshold) {
			if (a.theArray[a.startIndex + 2] < threshold && a.theArray[a.startIndex + 3] < threshold && a.theArray[a.startIndex + 4] < threshold && a.theArray[a.startIndex + 5] < threshold && a.theArray[a.startIndex + 6] < threshold && a.theArray[a.startIndex + 7] < threshold) {
				if (a.theArray[a.startIndex + 8] < threshold) return false;
				else
					return true;
			} else
				return true;
		}
		/// <summary>
		/// Counts how many of the seven color counts are above 1; is2Color_step2 requires the count
		/// to be exactly 1.
		/// </summary>
		private int rgbCount() {
			int count = 0;
			int threshold = 1;
			if (a.red > threshold) count++;
			if (a.green > threshold) count++;
			if (a.blue > threshold) count++;
			if (a.yellow > threshold) count++;
			// black, white and grey
			if (a.lightred > threshold) count++;
			if (a.lightgreen > threshold) count++;
			if (a.lightblue > threshold) count++;
			return count++;
		}
	}
}
