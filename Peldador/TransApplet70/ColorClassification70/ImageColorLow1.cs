/*
 * Builds up integer scores in a ten-slot array. Each protected step method takes one or more
 * measurements, picks a band by comparing them with fixed local thresholds, and adds or subtracts
 * fixed amounts in slots 1 through 8. The methods share only colorArray and never reset it, so
 * scores carry over from call to call. Call order matters because several bands first reset
 * positive values in slots 1 and 2 to zero before subtracting. is2Color reads no state; it gives a
 * yes/no answer from three counts using ratio comparisons like those step17_18_19 scores.
 */
using System;
using System.Windows.Forms;

using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ReductionFilter70;

namespace Peldador.TransApplet70.ColorClassification70
{
    class ImageColorLow1
    {
        /// <summary>
        /// These are the score slots that every step method updates. Nothing in this class clears
        /// them, so a new instance starts at all zeros and each call adds to the previous totals.
        /// Slots 0 and 9 are never changed by the methods here.
        /// </summary>
        internal int[] colorArray= new int[10];

        public ImageColorLow1()
        {
        }

        /// <summary>
        /// Scores one value x against seven ascending thresholds using strict less-than tests, so a
        /// value equal to a threshold falls into the next band. For example, x = 30 is not below 30
        /// but is below 40, so it takes the fifth band: it lowers slots 1 and 2 by 2 and raises
        /// slots 3 to 8 by 2. Low x raises slots 1 to 4, and high x drives slots 1 and 2 negative.
        /// </summary>
        protected void step0(int x)
        {
            int ST1 = 5;

            int ST2 = 10;

            int ST3 = 18;

            int ST4 = 30;

            int ST5 = 40;

            int ST6 = 60;

            int ST7 = 70;

            // The first band where x is below 5 favours slots 1 to 4 and penalises slots 5 to 8.
            // The x below 30 band changes only slots 1 and 2.
            if (x < ST1)
            {
                colorArray[1] += 3;
                colorArray[2] += 3;
                colorArray[3] += 2;
                colorArray[4] += 2;
                colorArray[5] -= 3;
                colorArray[6] -= 3;
                colorArray[7] -= 3;
                colorArray[8] -= 3;
            }
            else if (x < ST2)
            {
                colorArray[1] += 2;
                colorArray[2] += 2;
                colorArray[3] += 2;
                colorArray[4] += 2;
                colorArray[5] -= 1;
                colorArray[6] -= 1;
                colorArray[7] -= 1;
                colorArray[8] -= 1;
            }
            else if (x < ST3)
            {
                colorArray[1] += 1;
                colorArray[2] += 1;
                colorArray[3] += 1;
                colorArray[4] += 1;
                colorArray[5] -= 2;
                colorArray[6] -= 2;
                colorArray[7] -= 2;
                colorArray[8] -= 2;
            }
            else if (x < ST4)
            {
                colorArray[1]--;
                colorArray[2]--;
            }
            else if (x < ST5)
            {
                colorArray[1] -= 2;
                colorArray[2] -= 2;
                colorArray[3] += 2;
                colorArray[4] += 2;
                colorArray[5] += 2;
                colorArray[6] += 2;
                colorArray[7] += 2;
                colorArray[8] += 2;
            }
            else if (x < ST6)
            {
                // From this band upward, a positive slot 1 or 2 is reset to 0 before the
                // subtraction, so it always ends negative no matter what earlier calls added. If
                // slot 1 held 12 and x = 50, it becomes 0 and then -4. If it held -10, it becomes
                // -14.
                if (colorArray[1] > 0)
                    colorArray[1] = 0;
                colorArray[1] -= 4;

                if (colorArray[2] > 0)
                    colorArray[2] = 0;
                colorArray[2] -= 3;

                colorArray[3] += 3;
                colorArray[4] += 3;
                colorArray[5] += 3;
                colorArray[6] += 3;
                colorArray[7] += 3;
                colorArray[8] += 3;
            }
            else if (x < ST7)
            {
                if (colorArray[1] > 0)
                    colorArray[1] = 0;
                colorArray[1] -= 5;

                if (colorArray[2] > 0)
                    colorArray[2] = 0;
                colorArray[2] -= 4;

                colorArray[3] += 1;
                colorArray[4] += 1;
                colorArray[5] += 4;
                colorArray[6] += 4;
                colorArray[7] += 4;
                colorArray[8] += 4;
            }
            else
            {
                if (colorArray[1] > 0)
                    colorArray[1] = 0;
                colorArray[1] -= 7;

                if (colorArray[2] > 0)
                    colorArray[2] = 0;
                colorArray[2] -= 7;

                colorArray[3] -= 3;
                colorArray[4] -= 3;
                colorArray[5] += 2;
                colorArray[6] += 3;
                colorArray[7] += 3;
                colorArray[8] += 3;
            }
        }

        /// <summary>
        /// This works like step0 but uses inclusive tests (&lt;=) and a different set of
        /// thresholds. For example, x = 30 matches the "&lt;= 30" band and adds 1 to slots 3 to 8,
        /// while step0 would put 30 in its next band. The x &lt;= 15 band adds zero, so that range
        /// leaves every slot unchanged.
        /// </summary>
        protected void step2(int x)
        {

            int ST0 = 2;
            int ST1 = 5;
            int ST2 = 10;
            int ST3 = 15;
            int ST4 = 30;
            int ST5 = 50;
            int ST6 = 70;

            // Only slot 1 changes for x up to 2. Slot 2 starts changing only above that.
            if (x <= ST0)
            {
                colorArray[1] += 3;
            }
            else if (x <= ST1)
            {
                colorArray[1] += 2;
                colorArray[2] += 2;
            }
            else if (x <= ST2)
            {
                colorArray[1] ++;
                colorArray[2] ++;
            }
            else if (x <= ST3)
            {
                colorArray[1] += 0;
                colorArray[2] += 0;
            }
            else if (x <= ST4)
            {
                colorArray[1] --;
                colorArray[2] --;
                colorArray[3] ++;
                colorArray[4] ++;
                colorArray[5] ++;
                colorArray[6] ++;
                colorArray[7] ++;
                colorArray[8] ++;
            }
            else if (x <= ST5)
            {
                // As in step0, slots 1 and 2 are reset to zero when positive and then decreased.
                // The penalty grows from -4/-3 up to -16/-8 in the band above 70.
                if (colorArray[1] > 0)
                    colorArray[1] = 0;
                colorArray[1] -=4;

                if (colorArray[2] > 0)
                    colorArray[2] = 0;
                colorArray[2] -= 3;
                colorArray[3] += 2;
                colorArray[4] += 2;
                colorArray[5] += 2;
                colorArray[6] += 3;
                colorArray[7] += 3;
                colorArray[8] += 3;
            }
            else if (x <= ST6)
            {
                if (colorArray[1] > 0)
                    colorArray[1] = 0;
                colorArray[1] -= 8;

                if (colorArray[2] > 0)
                    colorArray[2] = 0;
                colorArray[2] -= 6;
                colorArray[3] -= 2;
                colorArray[4] -= 1;
                colorArray[5] += 3;
                colorArray[6] += 3;
                colorArray[7] += 3;
                colorArray[8] += 3;
            }
            else
            {
                if (colorArray[1] > 0)
                    colorArray[1] = 0;
                colorArray[1] -= 16;

                if (colorArray[2] > 0)
                    colorArray[2] = 0;

                colorArray[2] -= 8;
                colorArray[3] -= 2;
                colorArray[4] -= 2;
                colorArray[5] += 1;
                colorArray[6] += 2;
                colorArray[7] += 2;
                colorArray[8] += 2;
            }
        }

        /// <summary>
        /// This adjusts only slots 1 and 2, and only when x0 is below 16; otherwise the call does
        /// nothing. As x rises, slot 2 gains more and slot 1 loses more. For example, x = 15 with
        /// x0 = 3 gives slot 1 -2 and slot 2 +4.
        /// </summary>
        protected void step4(int x, int x0)
        {
            int ST1 = 5;
            int ST2 = 10;
            int ST3 = 20;
            
            // The x0 test gates the whole method, so each x band is reached only for small x0.
            if (x0 < 16)
            {
                if (x <= ST1)
                {
                    colorArray[1]++;
                    colorArray[2] ++;
                }
                else if (x <= ST2)
                {
                    colorArray[2] += 2;
                }
                else if (x <= ST3)
                {
                    colorArray[1] -= 2;
                    colorArray[2] += 4;
                }
                else
                {
                    colorArray[1] -= 4;
                    colorArray[2] += 8;
                }            
            }
        }

        /// <summary>
        /// Measures how far each channel is from the integer mean of the three, as a whole
        /// percentage of that mean. A band is chosen only if all three deviations are below its
        /// threshold, so a single outlying channel moves the result to a later band. Small spreads
        /// favour slots 1 and 2. Large spreads favour slots 5 to 8.
        /// </summary>
        protected void step14_15_16_A(int r, int g, int b)
        {
            int ST1 = 5;
            int ST2 = 10;
            int ST3 = 20;
            int ST4 = 30;
            int ST5 = 40;
            int ST6 = 50;

            // Returning early when the sum is below 5 keeps avg at least 1, so the divisions below
            // never divide by zero. For example, r = g = b = 1 returns without scoring.
            if (r + g + b < 5)
                return;

            // Integer division truncates the mean. For example, 10, 10 and 11 give avg 10.
            int avg = (r + g + b) / 3;

            int r1 = Math.Abs((r - avg)) * 100 / avg;
            int g1 = Math.Abs((g - avg)) * 100 / avg;
            int b1 = Math.Abs((b - avg)) * 100 / avg;

            // Worked example: r = 120, g = 100, b = 80 gives avg 100 and deviations 20, 0 and 20.
            // Because 20 is not below 20, the first band that matches is the "< 30" band, which
            // subtracts 3 from slot 1 and adds 2 or 3 to slots 3 to 8.
            if (r1 < ST1 && g1 < ST1 && b1 < ST1)
            {
                colorArray[1] += 8;
                colorArray[2] += 4;
                colorArray[3] -= 3;
                colorArray[4] -= 3;
                colorArray[5] -= 4;
                colorArray[6] -= 4;
                colorArray[7] -= 5;
                colorArray[8] -= 6;
            }
            else if (r1 < ST2 && g1 < ST2 && b1 < ST2)
            {
                colorArray[1] += 4;
                colorArray[2] += 4;
                colorArray[3] -= 2;
                colorArray[4] -= 2;
                colorArray[5] -= 3;
                colorArray[6] -= 3;
                colorArray[7] -= 4;
                colorArray[8] -= 5;
            }
            else if (r1 < ST3 && g1 < ST3 && b1 < ST3)
            {
                colorArray[1] += 0;
                colorArray[2] += 2;
                colorArray[3] -= 1;
                colorArray[4] -= 1;
                colorArray[5] -= 2;
                colorArray[6] -= 2;
                colorArray[7] -= 3;
                colorArray[8] -= 3;
            }
            else if (r1 < ST4 && g1 < ST4 && b1 < ST4)
            {
                colorArray[1] -= 3;
                colorArray[2] -= 2;
                colorArray[3] += 2;
                colorArray[4] += 2;
                colorArray[5] += 2;
                colorArray[6] += 2;
                colorArray[7] += 3;
                colorArray[8] += 3;
            }
            else if (r1 < ST5 && g1 < ST5 && b1 < ST5)
            {
                colorArray[1] -= 5;
                colorArray[2] -= 4;
                colorArray[3] -= 2;
                colorArray[4] -= 2;
                colorArray[5] += 2;
                colorArray[6] += 2;
                colorArray[7] += 4;
                colorArray[8] += 4;
            }
            else
            {
                colorArray[1] -= 8;
                colorArray[2] -= 6;
                colorArray[3] -=4;
                colorArray[4] -= 2;
                colorArray[5] += 2;
                colorArray[6] += 4;
                colorArray[7] += 6;
                colorArray[8] += 8;
            }
        }

        /// <summary>
        /// This is a second spread measure. It divides the channel range (max - min) by the integer
        /// midpoint of max and min and scales the result to a percentage. That value picks one of
        /// six bands using strict less-than tests.
        /// </summary>
        protected void step14_15_16_B(int r, int g, int b)
        {
            int ST1 = 5;
            int ST2 = 10;
            int ST3 = 15;
            int ST4 = 30;
            int ST5 = 50;

            if (r + g + b < 5)
                return;

            // Only the extremes are used; the middle channel has no effect on val.
            int max = Math.Max(r, Math.Max(g, b));
            int min = Math.Min(r, Math.Min(g, b));

            // With the sum of all three channels at least 5, max is at least 2, so this midpoint
            // is at least 1 and the division below is defined.
            int sum = (max + min) / 2;

            // Example: r = 120, g = 100, b = 80 gives max 120, min 80, midpoint 100 and val 40.
            // That value falls in the "< 50" band, which lowers slots 1 to 4 and raises slots 5 to
            // 8.
            int val = (max - min) * 100 / sum;

            // The two lowest bands differ only in slots 1 and 2. In the "< 15" band every slot
            // from 1 to 8 is raised.
            if (val < ST1)
            {
                colorArray[1] += 5;
                colorArray[2] += 4;
                colorArray[3] -= 1;
                colorArray[4] -= 1;
                colorArray[5] -= 2;
                colorArray[6] -= 3;
                colorArray[7] -= 3;
                colorArray[8] -= 4;
            }
            else if (val < ST2)
            {
                colorArray[1] += 4;
                colorArray[2] += 3;
                colorArray[3] -= 1;
                colorArray[4] -= 1;
                colorArray[5] -= 2;
                colorArray[6] -= 3;
                colorArray[7] -= 3;
                colorArray[8] -= 4;
            }
            else if (val < ST3)
            {
                colorArray[1] += 1;
                colorArray[2] += 2;
                colorArray[3] += 1;
                colorArray[4] += 1;
                colorArray[5] += 2;
                colorArray[6] += 2;
                colorArray[7] += 3;
                colorArray[8] += 3;
            }
            else if (val < ST4)
            {
                colorArray[1] -= 3;
                colorArray[2] -= 2;
                colorArray[3] -= 1;
                colorArray[4] -= 0;
                colorArray[5] += 1;
                colorArray[6] += 2;
                colorArray[7] += 3;
                colorArray[8] += 4;
            }
            else if (val < ST5)
            {
                colorArray[1] -= 4;
                colorArray[2] -= 3;
                colorArray[3] -= 2;
                colorArray[4] -= 1;
                colorArray[5] += 1;
                colorArray[6] += 2;
                colorArray[7] += 4;
                colorArray[8] += 6;
            }
            else
            {
                colorArray[1] -= 6;
                colorArray[2] -= 5;
                colorArray[3] -= 4;
                colorArray[4] -= 3;
                colorArray[5] +=  1;
                colorArray[6] +=  2;
                colorArray[7] +=  4;
                colorArray[8] += 6;
            }
        }

        /// <summary>
        /// Scores only slots 3 and 4, based on how c2 compares with multiples of c2no. The band is
        /// chosen by the size of c2no: below 5, below 10, or larger. In each band an increase block
        /// and a decrease block both run, so the result is their net. For example, c2 = 4 and c2no
        /// = 3 gives +4 and then -7, a net of -3 on each of the two slots.
        /// </summary>
        protected void step17_18_19(int c2, int c2grey, int c2no)
        {
            int ST1 = 5;
            int ST2 = 10;

            // Within this band, c2 = 10 and c2no = 3 gives +10 from the first block and -10 from
            // the final else. The net change is zero.
            if (c2no < ST1)
            {
                if (c2 > c2no * 3)
                {
                    colorArray[3] += 10;
                    colorArray[4] += 10;
                }
                else if (c2 > c2no * 2)
                {
                    colorArray[3] += 7;
                    colorArray[4] += 7;
                }
                else if (c2 > c2no)
                {
                    colorArray[3] += 4;
                    colorArray[4] += 4;
                }

                // This block is independent of the one above and always applies exactly one
                // decrease: -3 when c2 is below c2no, -7 when it is below twice c2no, and -10
                // otherwise.
                if (c2 < c2no)
                {
                    colorArray[3] -= 3;
                    colorArray[4] -= 3;
                }
                else if (c2 < c2no * 2)
                {
                    colorArray[3] -= 7;
                    colorArray[4] -= 7;
                }
                else
                {
                    colorArray[3] -= 10;
                    colorArray[4] -= 10;
                }
            }
            else if (c2no < ST2)
            {
                    if (c2 > c2no * 3)
                    {
                        colorArray[3] += 20;
                        colorArray[4] += 20;
                    }
                    else if (c2 > c2no * 2)
                    {
                        colorArray[3] += 10;
                        colorArray[4] += 10;
                    }
                    else if (c2 > c2no)
                    {
                        colorArray[3] += 4;
                        colorArray[4] += 4;
                    }

                    if (c2 < c2no)
                    {
                        colorArray[3] -= 4;
                        colorArray[4] -= 4;
                    }
                    else if (c2 < c2no * 2)
                    {
                        colorArray[3] -= 7;
                        colorArray[4] -= 7;
                    }
                    else
                    {
                        colorArray[3] -= 10;
                        colorArray[4] -= 10;
                    }
            }
            else
            {
                    // When c2no is 10 or more, there is no three-times tier; the largest increase,
                    // +15, applies once c2 is more than twice c2no.
                    if (c2 > c2no * 2)
                    {
                        colorArray[3] += 15;
                        colorArray[4] += 15;
                    }
                    else if (c2 > c2no)
                    {
                        colorArray[3] += 10;
                        colorArray[4] += 10;
                    }

                    if (c2 < c2no)
                    {
                        colorArray[3] -= 4;
                        colorArray[4] -= 4;
                    }
                    else if (c2 < c2no * 2)
                    {
                        colorArray[3] -= 7;
                        colorArray[4] -= 7;
                    }
                    else
                    {
                        colorArray[3] -= 10;
                        colorArray[4] -= 10;
                    }
            }
        }

        /// <summary>
        /// Returns a yes/no answer from the counts alone and does not change colorArray. Large c2
        /// always gives true, and very small c2 always gives false. Between those limits, c2 must
        /// exceed a multiple of c2no.
        /// </summary>
        internal bool is2Color(int c2, int c2grey, int c2no)
        {
            int UQBD = 50;
            int MINIM = 4;
            int STEP0 = 5;

            // Checking for 50 or more first means large c2 returns true even when c2no is larger
            // still.
            if (c2 >= UQBD)
                return true;

            if (c2 < MINIM)
                return false;

            // When c2no is below 5, either test reduces to c2 being greater than 2 * c2no. For
            // example, c2 = 7 with c2no = 3 returns true, but c2 = 6 returns false.
            if (c2no < STEP0)
            {
                if (c2 > c2no * 3)
                    return true;
                if (c2 > c2no * 2)
                    return true;
            }
            else if (c2no < 10)
            {
                // For c2no of 5 or more, both remaining branches apply the same test, c2 > c2no.
                // For example, c2 = 12 with c2no = 11 returns true.
                if (c2 > c2no)
                    return true;
            }
            else
            {
                if (c2 > c2no)
                    return true;
            }

            return false;

        }
    }
}
