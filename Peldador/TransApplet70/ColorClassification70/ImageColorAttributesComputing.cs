namespace Peldador.TransApplet70.ColorClassification70 {
    //! represents the color of an image

    internal class ImageColorAttributesComputing {
        // raw image data
        internal int[] pixelsR;
        /// <summary>
        /// The three channel arrays are read per pixel, in parallel, by index.
        /// </summary>
        internal int[] pixelsG;
        internal int[] pixelsB;

        // if data is not correct
        internal bool status;

        // control the status of the computation
        internal long BWCutOff          = 15;
        /// <summary>
        /// Tolerance passed to the grey tests of the 2C helpers. The field values themselves are
        /// only set here.
        /// </summary>
        internal int  TwocolorCutOff    = 25;
        internal int  increament        = 4;
        internal int  WhatIsNongrayPixel= 6;
        
        // added on 4-16-2004

        private int          colorDeviation = -2; // min distance to all colors
        /// <summary>
        /// Stays -2 until calculate runs. After that it is 1 when colorDeviation is below BWCutOff
        /// and 0 otherwise.
        /// </summary>
        private int          grayImage      = -2; // could be bw or white backgroup gray

        // distance to edge colors
        internal int avgDistanceFrom0_2         = 0;
        internal int avgDistanceFrom255_2       = 0;
        internal int avgDistanceFrom0_3         = 0;
        internal int avgDistanceFrom128_3       = 0;
        internal int avgDistanceFrom255_3       = 0;
        /// <summary>
        /// -2 marks "not yet computed". Template code 33 returns it unchanged in that case.
        /// </summary>
        internal int colorDeviation_Nongray     = -2; // min distance to all colors

        // distance to edge colors for nongray used for nongray/nonwhite pixel
        internal int avgDistanceFrom0_2_Nongray   = 0;
        internal int avgDistanceFrom255_2_Nongray = 0;
        internal int avgDistanceFrom0_3_Nongray   = 0;
        internal int avgDistanceFrom128_3_Nongray = 0;
        internal int avgDistanceFrom255_3_Nongray = 0;

        // distance to 2C edge colors for nongray used for nongray/nonwhite pixel		
        internal int avgDistanceFrom0_2_2ColorR   = 0;
        internal int avgDistanceFrom255_2_2ColorR = 0;
        internal int avgDistanceFrom0_2_2ColorG   = 0;
        internal int avgDistanceFrom255_2_2ColorG = 0;
        internal int avgDistanceFrom0_2_2ColorB   = 0;
        internal int avgDistanceFrom255_2_2ColorB = 0;
        internal int avgDistanceFrom0_2_2Color    = 0;
        internal int avgDistanceFrom255_2_2Color  = 0;


        // R > B > G
        internal int redPopulation      = 0;
        internal int bluePopulation     = 0;
        internal int greenPopulation    = 0;
        internal int yellowPopulation   = 0;
        internal int lightBluePopulation= 0;
        internal int lightRedPopulation = 0;
        internal int lightGreenPopulation = 0;
        internal int blackPopulation    = 0;
        internal int whitePopulation    = 0;
        internal int greyPopulation     = 0;
        internal int otherPopulation    = 0;

        // two color population
        internal int Population2      = 0;
        internal int Population2Grey  = 0; // sum of 3
        internal int Population2No2   = 0; // sum of 3

        // nongrey deviation
        internal int redNongreyDeviation   = 0;
        internal int greenNongreyDeviation = 0;
        internal int blueNongreyDeviation  = 0;

        // non-color avg
        internal int rAvg               = 0;
        internal int gAvg               = 0;
        internal int bAvg               = 0;

        // _2C avg
        internal int rNonGreyAvg        = 0;
        internal int gNonGreyAvg        = 0;
        internal int bNonGreyAvg        = 0;

        // nongrey non-2 deviation
        internal int redNongreyNon2Deviation   = 0;
        internal int greenNongreyNon2Deviation = 0;
        internal int blueNongreyNon2Deviation  = 0;

        // non-color non-2 avg
        internal int rNonGreyNon2Avg        = 0;
        internal int gNonGreyNon2Avg        = 0;
        internal int bNonGreyNon2Avg        = 0;

        // added on 5-5-2004
        internal int p2430_color_hue_ids_to_mean = 0;
        internal int p2530_color_sat_ids_to_mean = 0;

        // added on 5-5-2004
        internal ImageColorAttributesComputingLow icl = new ImageColorAttributesComputingLow();

        // added on 5-29-2004
        internal IsAcolor2 isc = new IsAcolor2();
        /// <summary>
        /// Replaced by the array that calculate returns, so a template read before calculate sees
        /// 64 zeros.
        /// </summary>
        internal int[] colorSignature64_in_1_10th_percent = new int[64];
        internal int colorSignature64_colorCount = 0;
        internal int colorSignature64_sum = 0;
        internal int colorSignature64_distance_to_mean = 0;
        

        /// <summary>
        /// Helpers receive this instance and write their results into its fields.
        /// </summary>
        private ImageColorAttributesComputingBW BandW;
        private ImageColorAttributesComputing2C TwoC;

        // constructor
        public ImageColorAttributesComputing() {
            this.BandW = new ImageColorAttributesComputingBW(this);
            this.TwoC  = new ImageColorAttributesComputing2C(this);
        }

        // sets raw image data
        internal bool setData(int[] pixelsR1, int[] pixelsG1, int[] pixelsB1) {
            status = false;

            if (pixelsR1 != null) {
                pixelsR = pixelsR1;
            } else {
                return false;
            }

            if (pixelsG1 != null) {
                pixelsG = pixelsG1;
            } else {
                return false;
            }

            if (pixelsB1 != null) {
                pixelsB = pixelsB1;
            } else {
                return false;
            }

            status = true;
            this.calculate();

            return true;
        } // end function setData

        internal int isGrayImage() {
            return grayImage;
        } // end isGrayImage

        internal int colorDeviationFromGray() {
            return colorDeviation;
        } // end colorDeviationFromGray

        // distance to edge, <64+<64+<64
        internal int getAvgDistanceFrom0_2() {
            return avgDistanceFrom0_2;
        } // end getAvgDistanceFrom0_2

        internal int getAvgDistanceFrom255_2() {
            return avgDistanceFrom255_2;
        } // end getAvgDistanceFrom255_2

        internal int getAvgDistanceFrom0_3() {
            return avgDistanceFrom0_3;
        } // end getAvgDistanceFrom0_3

        internal int getAvgDistanceFrom128_3() {
            return avgDistanceFrom128_3;
        } // end getAvgDistanceFrom128_3

        internal int getAvgDistanceFrom255_3() {
            return avgDistanceFrom255_3;
        } // end getAvgDistanceFrom255_3

        // nongray distance to edge
        internal int colorDeviationFromGray_Nongray() {
            return colorDeviation_Nongray;
        } // end colorDeviationFromGray_Nongray

        internal int getAvgDistanceFrom0_2_Nongray() {
            return avgDistanceFrom0_2_Nongray;
        } // end getAvgDistanceFrom0_2_Nongray

        internal int getAvgDistanceFrom255_2_Nongray() {
            return avgDistanceFrom255_2_Nongray;
        } // end getAvgDistanceFrom255_2_Nongray

        internal int getAvgDistanceFrom0_3_Nongray() {
            return avgDistanceFrom0_3_Nongray;
        } // end getAvgDistanceFrom0_3_Nongray

        internal int getAvgDistanceFrom128_3_Nongray() {
            return avgDistanceFrom128_3_Nongray;
        } // end getAvgDistanceFrom128_3_Nongray

        internal int getAvgDistanceFrom255_3_Nongray() {
            return avgDistanceFrom255_3_Nongray;
        } // end getAvgDistanceFrom255_3_Nongray

        // combines 2C distance
        internal int getAvgDistanceFrom0_2Color() {
            return avgDistanceFrom0_2_2Color;
        } // end getAvgDistanceFrom0_2Color
        
        // combines 2C distance
        internal int getAvgDistanceFrom255_2Color() {
            return avgDistanceFrom255_2_2Color;
        } // end getAvgDistanceFrom255_2Color

        // primary color populaiton
        internal int getRedPopulation() {
            return redPopulation;
        } // end getRedPopulation

        internal int getBluePopulation() {
            return bluePopulation;
        } // end getBluePopulation

        internal int getGreenPopulation() {
            return greenPopulation;
        } // end getGreenPopulation

        internal int getYellowPopulation() {
            return yellowPopulation;
        } // end getYellowPopulation

        internal int getLightBluePopulation() {
            return lightBluePopulation;
        } // end getLightBluePopulation

        internal int getLightGreenPopulation() {
            return lightGreenPopulation;
        } // end getLightGreenPopulation

        internal int getLightRedPopulation() {
            return lightRedPopulation;
        } // end getLightRedPopulation

        internal int getGreyPopulation() {
            return greyPopulation;
        } // end getGreyPopulation

        internal int getOtherPopulation() {
            return otherPopulation;
        } // emd getOtherPopulation

        /// <summary>
        /// True only when each channel is strictly within thresh of the integer mean. For example,
        /// (100, 110, 120) has mean 110 and offsets 10, so it is grey at thresh 11 but not at 10.
        /// </summary>
        internal bool isGrey(int r, int g, int b, int thresh) {
            int mean = (r + g + b) / 3;

            return System.Math.Abs(r - mean) < thresh &&
                   System.Math.Abs(g - mean) < thresh &&
                   System.Math.Abs(b - mean) < thresh;
        }

        // two color population
        internal int get2ColorPopulation() {
            return Population2;
        } // end get2ColorPopulation

        internal int get2ColorGreyPopulation() {
            return Population2Grey;
        } // end get2ColorGreyPopulation

        internal int get2ColorNo2Population() {
            return Population2No2;
        } // end get2ColorNo2Population

        // avg
        internal int redAvg() {
            return rAvg;
        } // end redAvg

        internal int greenAvg() {
            return gAvg;
        } // end greenAvg

        internal int blueAvg() {
            return bAvg;
        } // end blueAvg

        // _2C avg
        internal int redNonGreyAvg() {
            return rNonGreyAvg;
        } // end redNonGreyAvg

        internal int greenNonGreyAvg() {
            return gNonGreyAvg;
        } // end greenNonGreyAvg

        internal int blueNonGreyAvg() {
            return bNonGreyAvg;
        } // end blueNonGreyAvg

        // nongray deviation
        internal int getRedNongreyDeviation() {
            return redNongreyDeviation;
        } // end getRedNongreyDeviation

        internal int getGreenNongreyDeviation() {
            return greenNongreyDeviation;
        } // end getGreenNongreyDeviation

        internal int getBlueNongreyDeviation() {
            return blueNongreyDeviation;
        } // end getBlueNongreyDeviation

        // _2C avg
        internal int redNonGreyNon2Avg() {
            return rNonGreyNon2Avg;
        } // end redNonGreyNon2Avg

        internal int greenNonGreyNon2Avg() {
            return gNonGreyNon2Avg;
        } // end greenNonGreyNon2Avg

        internal int blueNonGreyNon2Avg() {
            return bNonGreyNon2Avg;
        } // end blueNonGreyNon2Avg

        // nongray deviation
        internal int getRedNongreyNon2Deviation() {
            return redNongreyNon2Deviation;
        } // end getRedNongreyNon2Deviation

        internal int getGreenNongreyNon2Deviation() {
            return greenNongreyNon2Deviation;
        } // end getGreenNongreyNon2Deviation

        internal int getBlueNongreyNon2Deviation() {
            return blueNongreyNon2Deviation;
        } // end getBlueNongreyNon2Deviation

        // Added on clor class Enhancement
        internal int[] getColorSignature64_in_1_10th_percent() {
            return colorSignature64_in_1_10th_percent;
        } // getColorSignature64_in_1_10th_percent
        internal int getColorSignature64_colerCount() {
            return colorSignature64_colorCount;
        } // end getColorSignature64_colerCount
        internal int getColorSignature64_sum() {
            return colorSignature64_sum;
        } // end getColorSignature64_sum
        internal int getColorSignature64_distance_to_mean() {
            return colorSignature64_distance_to_mean;
        } // end getColorSignature64_distance_to_mean

        // computes the image attributes

        internal bool calculate() {
            colorDeviation  = this.BandW.colorDeviationFromGray1();
            
            // HSI not used yet

            TwoC.fillGreyArray();
            TwoC.colorDistance();
            TwoC.colorPopulation();
            TwoC.colorAverage();
            TwoC.fill2CArray();
            TwoC.twoColorAverage();
            TwoC.twoColorPopulation();

            // added on 5-29-2004
            colorSignature64_in_1_10th_percent = this.isc.getColorSignature64_in_1_10th_percent(pixelsR, pixelsG, pixelsB);
            // Bins of 4 or less count as zero in the count, the sum and the distance.
            colorSignature64_colorCount        = this.isc.getCount(colorSignature64_in_1_10th_percent, 4);
            colorSignature64_sum               = this.isc.getSum(colorSignature64_in_1_10th_percent, 4);
            colorSignature64_distance_to_mean  = this.isc.getAvgDistance_to_mean(colorSignature64_in_1_10th_percent, 4);
            // by setting 4, if x < 4, x = 0

            if (colorDeviation < this.BWCutOff) {
                this.grayImage = 1;
            } else {
                this.grayImage = 0;
            }

            return true;
        } // end calculate
    } // end ImageColorAttributesComputing
} // end namespace
