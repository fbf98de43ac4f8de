/*
 * Turns the computed color attributes into a fixed-length template. The constructor creates the
 * ImageColorAttributesComputing object that receives pixel data and fills theBioFilter with 112
 * attribute codes. getTemplateElement maps one code to one stored value through a switch, so the
 * order of codes in theBioFilter fixes where each value lands in the template. The getters only
 * read fields, so values reflect the last setData call, or the field initializers if none has run.
 * A code the switch does not list returns -6.
 */
namespace Peldador.TransApplet70.ColorClassification70 {
    public class ImageColorAttributesLow {
        /// <summary>
        /// Must be at least 44 + 2 + 66, the entries the constructor writes at fixed indices. A
        /// smaller value makes those writes go out of range.
        /// </summary>
        protected int NUMBEROFELEMENTS = 112;

        /// <summary>
        /// Holds attribute codes in template order. getTemplate walks it from index 0, so
        /// reordering entries reorders the output vector.
        /// </summary>
        protected int[]     theBioFilter;
        internal ColorClassification a;

        // Added on 06-22-2011 For color class
        internal ImageColorAttributesComputing imageColorAttributesComputing;

        public ImageColorAttributesLow(ColorClassification a1) {
            this.a = a1;

            // Each instance gets one computing object, and every getTemplateElement call reads
            // from it. setData must therefore reach this same object before the template holds
            // image values.
            imageColorAttributesComputing = new ImageColorAttributesComputing();
            theBioFilter = new int[NUMBEROFELEMENTS];

            // Codes 0 to 43 sit at indices 0 to 43, so for these the template position equals the
            // code.
            for (int i = 0; i < 44; i++) {
                theBioFilter[i] = i;
            } // end for

            // Indices 44 and 45 hold the two codes that fall outside both numeric ranges.
            theBioFilter[44] = 2430;
            theBioFilter[45] = 2530;

            // Signature codes 1000 to 1065 fill indices 46 to 111: code 1000 + i goes to index 46
            // + i.
            for (int i = 0; i < 66; i++) {
                theBioFilter[46+i] = 1000 + i;
            } // end for
        } // end ImageColorAttributes


        /// <summary>
        /// Returns the value for one attribute code. Codes 0 to 43 read deviation, edge distance,
        /// population and average fields, including their nongray variants. Codes 1000 to 1063
        /// index the color signature array at code - 1000, and 1064 and 1065 return its count and
        /// sum.
        /// </summary>
        internal int getTemplateElement(int iCode) {
            int Result = 0;

            // Each case assigns Result and breaks. C# rejects fallthrough between non-empty cases,
            // so one case cannot silently run into the next.
            switch (iCode) {
                // the first twelve, except for feature 1
                case 0:
                    // Before setData has run, this field still holds its initializer -2, as does
                    // the field behind code 33.
                    Result = this.imageColorAttributesComputing.colorDeviationFromGray();

                    break;

                case 1:
                    // Codes 1 and 34 always return -1 and code 26 always returns 0, so those
                    // template positions never vary with the image.
                    Result = -1;     // not in use; -1 is the seeding data

                    break;

                case 2:
                    // Codes 2 and 3 return the two-section distances from 0 and 255. All distance
                    // fields read 0 until calculation has filled them.
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom0_2();

                    break;

                case 3:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom255_2();

                    break;

                case 4:
                    // Codes 4, 5 and 6 return the 128, 0 and 255 three-section distances in that
                    // order, which is not the order the getters are declared in. Codes 37, 38 and
                    // 39 follow the same pattern for the nongray values.
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom128_3();

                    break;

                case 5:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom0_3();

                    break;

                case 6:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom255_3();

                    break;

                case 7:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom0_2Color();

                    break;

                case 8:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom255_2Color();

                    break;

                case 9:
                    // Codes 9 to 13 give the red, green, blue, grey and other populations at
                    // template positions 9 to 13. Yellow comes later at code 40, and the light
                    // variants at codes 20 to 22.
                    Result = this.imageColorAttributesComputing.getRedPopulation();

                    break;

                case 10:
                    Result = this.imageColorAttributesComputing.getGreenPopulation();

                    break;

                case 11:
                    Result = this.imageColorAttributesComputing.getBluePopulation();

                    break;

                case 12:
                    Result = this.imageColorAttributesComputing.getGreyPopulation();

                    break;

                case 13:
                    Result = this.imageColorAttributesComputing.getOtherPopulation();

                    break;

                // 2C population R > G > B

                case 14:
                    // Codes 14 to 16 return the nongrey channel averages in R, G, B order.
                    Result = this.imageColorAttributesComputing.redNonGreyAvg();

                    break;

                case 15:
                    Result = this.imageColorAttributesComputing.greenNonGreyAvg();

                    break;

                case 16:
                    Result = this.imageColorAttributesComputing.blueNonGreyAvg();

                    break;

                case 17:
                    Result = this.imageColorAttributesComputing.get2ColorPopulation();

                    break;

                case 18:
                    Result = this.imageColorAttributesComputing.get2ColorGreyPopulation();

                    break;

                case 19:
                    Result = this.imageColorAttributesComputing.get2ColorNo2Population();

                    break;

                case 20:
                    Result = this.imageColorAttributesComputing.getLightRedPopulation();

                    break;

                case 21:
                    Result = this.imageColorAttributesComputing.getLightGreenPopulation();

                    break;

                case 22:
                    Result = this.imageColorAttributesComputing.getLightBluePopulation();

                    break;

                // _2C deviaton in 2C arrays known as nongray

                case 23:
                    // Codes 23 to 25 are the nongrey per-channel deviations and codes 30 to 32 the
                    // matching non-2 deviations. Codes 27 to 29, the non-2 averages, sit between
                    // them.
                    Result = this.imageColorAttributesComputing.getRedNongreyDeviation();

                    break;

                case 24:
                    Result = this.imageColorAttributesComputing.getGreenNongreyDeviation();

                    break;

                case 25:
                    Result = this.imageColorAttributesComputing.getBlueNongreyDeviation();

                    break;

                case 26:
                    Result = 0;

                    break;

                case 27:
                    Result = this.imageColorAttributesComputing.redNonGreyNon2Avg();

                    break;

                case 28:
                    Result = this.imageColorAttributesComputing.greenNonGreyNon2Avg();

                    break;

                case 29:
                    Result = this.imageColorAttributesComputing.blueNonGreyNon2Avg();

                    break;

                case 30:
                    Result = this.imageColorAttributesComputing.getRedNongreyNon2Deviation();

                    break;

                case 31:
                    Result = this.imageColorAttributesComputing.getGreenNongreyNon2Deviation();

                    break;

                case 32:
                    Result = this.imageColorAttributesComputing.getBlueNongreyNon2Deviation();

                    break;

                // the next twelve, for the non2C array

                case 33:
                    // Codes 33 to 39 mirror codes 0 to 6 for the nongray fields, with 34 fixed at
                    // -1 just as 1 is.
                    Result = this.imageColorAttributesComputing.colorDeviationFromGray_Nongray();

                    break;

                case 34:
                    Result = -1;

                    break;

                case 35:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom0_2_Nongray();

                    break;

                case 36:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom255_2_Nongray();

                    break;

                case 37:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom128_3_Nongray();

                    break;

                case 38:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom0_3_Nongray();

                    break;

                case 39:
                    Result = this.imageColorAttributesComputing.getAvgDistanceFrom255_3_Nongray();

                    break;

                case 40:
                    // Code 40 (yellow) and codes 41 to 43 (the plain channel averages) close the
                    // first range at template index 43.
                    Result = this.imageColorAttributesComputing.getYellowPopulation();

                    break;

                case 41:
                    Result = this.imageColorAttributesComputing.redAvg();

                    break;

                case 42:
                    Result = this.imageColorAttributesComputing.greenAvg();

                    break;

                case 43:
                    Result = this.imageColorAttributesComputing.blueAvg();

                    break;

                // 66 color signature 64 is color class

                case 1000:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[0];

                    break;

                case 1001:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[1];

                    break;

                case 1002:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[2];

                    break;

                case 1003:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[3];

                    break;

                case 1004:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[4];

                    break;

                case 1005:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[5];

                    break;

                case 1006:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[6];

                    break;

                case 1007:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[7];

                    break;

                case 1008:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[8];

                    break;

                case 1009:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[9];

                    break;

                case 1010:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[10];

                    break;

                case 1011:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[11];

                    break;

                case 1012:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[12];

                    break;

                case 1013:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[13];

                    break;

                case 1014:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[14];

                    break;

                case 1015:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[15];

                    break;

                // Template position 62 (46 + 16) holds signature slot 16.
                case 1016:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[16];

                    break;

                case 1017:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[17];

                    break;

                case 1018:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[18];

                    break;

                case 1019:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[19];

                    break;

                case 1020:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[20];

                    break;

                case 1021:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[21];

                    break;

                case 1022:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[22];

                    break;

                case 1023:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[23];

                    break;

                // Template position 70 (46 + 24) holds signature slot 24.
                case 1024:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[24];

                    break;

                case 1025:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[25];

                    break;

                case 1026:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[26];

                    break;

                case 1027:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[27];

                    break;

                case 1028:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[28];

                    break;

                case 1029:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[29];

                    break;

                case 1030:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[30];

                    break;

                case 1031:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[31];

                    break;

                // Template position 78 (46 + 32) holds signature slot 32, the first slot of the
                // upper half.
                case 1032:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[32];

                    break;

                case 1033:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[33];

                    break;

                case 1034:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[34];

                    break;

                case 1035:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[35];

                    break;

                case 1036:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[36];

                    break;

                case 1037:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[37];

                    break;

                case 1038:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[38];

                    break;

                case 1039:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[39];

                    break;

                // Template position 86 (46 + 40) holds signature slot 40.
                case 1040:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[40];

                    break;

                case 1041:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[41];

                    break;

                case 1042:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[42];

                    break;

                case 1043:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[43];

                    break;

                case 1044:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[44];

                    break;

                case 1045:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[45];

                    break;

                case 1046:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[46];

                    break;

                case 1047:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[47];

                    break;

                // Template position 94 (46 + 48) holds signature slot 48.
                case 1048:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[48];

                    break;

                case 1049:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[49];

                    break;

                case 1050:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[50];

                    break;

                case 1051:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[51];

                    break;

                case 1052:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[52];

                    break;

                case 1053:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[53];

                    break;

                case 1054:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[54];

                    break;

                case 1055:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[55];

                    break;

                // Template position 102 (46 + 56) holds signature slot 56.
                case 1056:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[56];

                    break;

                case 1057:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[57];

                    break;

                case 1058:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[58];

                    break;

                case 1059:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[59];

                    break;

                case 1060:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[60];

                    break;

                case 1061:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[61];

                    break;

                case 1062:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[62];

                    break;

                // Slot 63 is the last of the 64 signature entries and lands at template position
                // 109.
                case 1063:
                    Result = this.imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[63];

                    break;

                // Code 1064 at position 110 and code 1065 at position 111 return the count and sum
                // that calculate derives from the same signature array with the argument 4.
                case 1064:
                    Result = this.imageColorAttributesComputing.getColorSignature64_colerCount();

                    break;

                case 1065:
                    Result = this.imageColorAttributesComputing.getColorSignature64_sum();

                    break;
                // 2430 color hue ids to the mean
                case 2430:
                    Result = this.imageColorAttributesComputing.p2430_color_hue_ids_to_mean;

                    break;

                case 2530:
                    Result = this.imageColorAttributesComputing.p2530_color_sat_ids_to_mean;

                    break;

                // Any unlisted code, such as 44 or 1066, yields -6. theBioFilter as built by the
                // constructor holds no such code.
                default:
                    Result = -6;

                    break;
            } // end switch

            return Result;
        } // end getTemplateElement
    } // end ImageColorAttributesLow
} // end namespace
