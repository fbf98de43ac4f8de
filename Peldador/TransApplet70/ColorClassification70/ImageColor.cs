/*
 * Classifies one record of integer measurements, read from theArray starting at startIndex, into a
 * code from 1 to 6. getColor copies selected offsets into named fields and clears colorArray. It
 * then asks ImageColor_BW, which answers 1 or 2, and then ImageColor_2C, which answers 3 or 4. If
 * neither decides, the result is 6 or 5. Both helpers hold this instance and read theArray,
 * startIndex, colorArray and the named fields directly, so every field must be loaded before
 * either helper runs. theInternalCode records which stage decided, and toString prints it with
 * colorArray.
 */
namespace Peldador.TransApplet70.ColorClassification70 {
	using System;
	internal class ImageColor : ImageColorLow1 {
		/// <summary>
		/// Shared with both helpers; all offsets below are read relative to startIndex, so the
		/// array must reach at least startIndex + 110, the highest offset the helpers read.
		/// </summary>
		internal int[] theArray;
		internal int startIndex;
		// Step 1: Black and White
		private ImageColor_BW cbw;
		private ImageColor_2C c2c;
		//
		internal int deviation_from_gray_all_element = 0;
		internal int deviation_from_gray_nongray_element = 0;
		//
		internal int red = 0;
		internal int green = 0;
		internal int blue = 0;
		internal int yellow = 0;
		// black, white, grey
		internal int grey = 0;
		// other
		internal int othercolor = 0;
		// expand color
		internal int lightred = 0;
		internal int lightgreen = 0;
		internal int lightblue = 0;
		//
		internal int twoColor = 0;
		internal int twoColor_gray = 0;
		internal int twoColor_other = 0;
		/// <summary>
		/// Hundreds digit is the deciding stage (1 black and white, 2 two-color, 3 fallback), tens
		/// is iCode and units is the returned class: iCode 2 with ImageColor_BW answering 1 gives
		/// 121.
		/// </summary>
		private int theInternalCode = 0;
		public ImageColor() {
			cbw = new ImageColor_BW(this);
			c2c = new ImageColor_2C(this);

		}
		private void setData(int[] inputArray, int start) {
			theArray = inputArray;
			startIndex = start;

		}

		/// <summary>
		/// Adds 3 to colorArray slots 3 and 4 when the page looks two-color, and 3 to slot 2 when
		/// the grey count at offset 12 is above 80.
		/// </summary>
		private void step9_10_11_12_13() { // more conditions
			if (is2Color()) {
				colorArray[3] += 3;
				colorArray[4] += 3;
			}

			// Safeguard code: Sometimes, a color document with some darker background
			// when scanned by TWAIN driver in gray scale - > the background color are
			// not the same as the white background.
			if (theArray[startIndex + 12] > 80) {
				colorArray[2] += 3;
			}
		}
		/// <summary>
		/// Returns the index of the largest entry from index 1 upward, so slot 0 is never chosen;
		/// on a tie the earlier index wins, and with a single-element array it returns 1.
		/// </summary>
		private int getMax() {
			int max = colorArray[1];
			int maxI = 1;
			int len = colorArray.Length;
			for (int i = 2; i < len; i++) if (max < colorArray[i]) {
					max = colorArray[i];
					maxI = i;
				}

			return maxI;
		}
		protected void init() {
			for (int i = 0; i < colorArray.Length; i++) colorArray[i] = 0;
		}
		/// <summary>
		/// Order matters: setData and the field loads must come before cbw and c2c run, because
		/// they read these fields rather than taking arguments.
		/// </summary>
		internal int getColor(int[] inputArray, int start, int iCode) {

			setData(inputArray, start);
			init();
			deviation_from_gray_all_element = theArray[startIndex];
			deviation_from_gray_nongray_element = theArray[startIndex + 33];
			red = theArray[startIndex + 9];
			green = theArray[startIndex + 10];
			blue = theArray[startIndex + 11];
			othercolor = theArray[startIndex + 13];
			twoColor = theArray[startIndex + 17];
			twoColor_gray = theArray[startIndex + 18];
			twoColor_other = theArray[startIndex + 19];
			lightred = theArray[startIndex + 20];
			lightgreen = theArray[startIndex + 21];
			lightblue = theArray[startIndex + 22];
			yellow = theArray[startIndex + 40];
			grey = theArray[startIndex + 12];

			// Each stage restarts the code at its own hundred, so a later stage overwrites the
			// earlier stage's value; for example, iCode 0 with ImageColor_2C answering 4 gives
			// 204.
			theInternalCode = 0;
			theInternalCode = 100 + iCode * 10;
			int resultStep1 = cbw.getColor(iCode);
			if (resultStep1 > -1) {
				theInternalCode += resultStep1;
				return (resultStep1);
			}
			theInternalCode = 200 + iCode * 10;
			int resultStep2 = c2c.getColor(iCode);
			if (resultStep2 > -1) {
				theInternalCode += resultStep2;
				return (resultStep2);
			}

			theInternalCode = 300 + iCode * 10;
			// isBlead(30) is false only when offsets 2 to 8 are all below 30; that case returns 5,
			// every other case returns 6.
			if (c2c.isBlead(30)) {
				theInternalCode += 6;
				return (6);
			}
			theInternalCode += 5;
			return (5);
		}
		public string toString() {
			string s = "\n" + theInternalCode + "\n";
			int len = colorArray.Length;
			for (int i = 0; i < len; i++) s = s + colorArray[i] + "\t";
			return s;
		}
		public int[] getColorArray() {
			return colorArray;
		}
		/// <summary>
		/// Counts how many of the seven color counts are above 1, so the result runs from 0 to 7.
		/// </summary>
		private int rgbCount() {
			int count = 0;
			int threshold = 1;
			if (red > threshold) count++;
			if (green > threshold) count++;
			if (blue > threshold) count++;
			if (yellow > threshold) count++;
			// black, white and grey
			if (lightred > threshold) count++;
			if (lightgreen > threshold) count++;
			if (lightblue > threshold) count++;
			return count++;

		}
		private bool isGrey() {// very dirty paper
			return theArray[startIndex + 12] > 80;
		}
		/// <summary>
		/// Only a page with exactly one color count above 1 can pass: true when the seven counts
		/// sum above 11, or when that sum plus the grey count reaches 90.
		/// </summary>
		private bool is2Color() {
			// Check for 2-Color
			int threshold = 11;
			int count = rgbCount();
			if (count == 1) {
				// three colors rgb, lightblue (cyan) and simple colors yellow, lightred (pink),
				// lightgreen
				//		red
				//		green
				//		blue
				//		yellowish
				//		color < 80	lightred
				//		color < 80	lightgreen
				//		color < 80	lightblue
				// 5 colors
				if (red + green + blue + lightblue + yellow + lightred + lightgreen > threshold) return true;

				if (red + green + blue + lightblue + yellow + theArray[startIndex + 12] + lightred + lightgreen >= 90) return true;
			}

			return false;
		}

		/// <summary>
		/// Uses offsets 23 to 25: true when their minimum is below 34 and their integer average is
		/// below 39, e.g. 20, 40, 50 gives minimum 20 and average 36.
		/// </summary>
		private bool is2Color1() {
			// check for 2-Color COLOR== color <34
			int threshold = 34;
			int red2, green2, blue2;
			red2 = theArray[startIndex + 23];
			green2 = theArray[startIndex + 24];
			blue2 = theArray[startIndex + 25];
			int min3 = System.Math.Min(red2, System.Math.Min(green2, blue2));
			int avg3 = (red2 + green2 + blue2) / 3;
			// Check for deviation from gray for 2 color black image
			if (min3 < threshold && avg3 < 5 + threshold) return (true);
			return false;
		}

		private bool is2Color2() {
			return false;
		}

		// check 2-color
		private bool isNot2Clolor() {
			//		max30
			//		max31
			//		max32
			int threshold = 75;
			// Check for 2-Color Dark Image
			if (theArray[startIndex + 3] < threshold && theArray[startIndex + 4] < threshold && theArray[startIndex + 5] < threshold && theArray[startIndex + 6] < threshold) {
				// Reached only when offsets 3 to 6 are all below 75; the page still counts as not
				// two-color when offsets 7 and 8 together exceed 102.
				int color5 = theArray[startIndex + 7] + theArray[startIndex + 8];
				if (color5 > 102) return true;
				return false;
			}

			return true;

		}
		/// <summary>
		/// False only when offsets 0 and 2 to 8 are all below 80.
		/// </summary>
		private bool is5Clolor() {
			int threshold = 80;
			// Check for 2-Color Dark Image
			if (theArray[startIndex] < threshold && theArray[startIndex + 2] < threshold && theArray[startIndex + 3] < threshold && theArray[startIndex + 4] < threshold && theArray[startIndex + 5] < threshold && theArray[startIndex + 6] < threshold && theArray[startIndex + 7] < threshold) {
				if (theArray[startIndex + 8] < threshold) return false;
				return true;
			}

			return true;

		}
		/// <summary>
		/// Same rule as ImageColor_2C.isBlead: true unless offsets 2 to 8 are all below 30.
		/// </summary>
		private bool isBlead() { // V
			if (theArray[startIndex + 2] < 30 && theArray[startIndex + 3] < 30 && theArray[startIndex + 4] < 30 && theArray[startIndex + 5] < 30 && theArray[startIndex + 6] < 30 && theArray[startIndex + 7] < 30) {
				if (theArray[startIndex + 8] < 30) return false;
				else
					return true;

			} else
				return true;

		}
		/// <summary>
		/// The isBlead rule with 40 in place of 30.
		/// </summary>
		private bool is4CBlead() {
			int threshold = 40;
			if (theArray[startIndex + 2] < threshold && theArray[startIndex + 3] < threshold && theArray[startIndex + 4] < threshold && theArray[startIndex + 5] < threshold && theArray[startIndex + 6] < threshold && theArray[startIndex + 7] < threshold) {
				if (theArray[startIndex + 8] < threshold) return false;
				else
					return true;

			} else
				return true;
		}
	}
}
