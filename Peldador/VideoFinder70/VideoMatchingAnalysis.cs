/*
 * Turns a flat list of key-to-match results into grouped match reports in three passes over
 * parallel arrays. start copies the result rows into key, match and score arrays. It then groups
 * consecutive rows that share a key and hands each group to a SingleKeyFrame object, which reports
 * how many regions the group holds and the best match and score for each. The region total is
 * needed to size the next arrays, so that grouping runs twice: once to count and once to fill. The
 * filled rows are regrouped by key name with its last two underscore-separated parts removed, and
 * each group goes to a SingleKey object whose text is returned by toString and toStringFile.
 */
namespace Peldador.VideoFinder70
{
    using System;

    using Peldador.TransApplet70.Helper70;
    using Peldador.TransApplet70.Results_1N;
    internal class VideoMatchingAnalysis
    {
        /// <summary>
        /// Set by setInput and read by initialization and printInitialArrays; the reference is
        /// stored as given.
        /// </summary>
        private Results_1N theResults;
        internal Helper70 h70;
        /// <summary>
        /// Both helpers are built once in the constructor and reused for every group in every call
        /// to start.
        /// </summary>
        private SingleKeyFrame skf;
        private SingleKey sk;
        /// <summary>
        /// Gates the diagnostic dumps that the grouping methods write through h70.
        /// </summary>
        private bool canPrint = false;
        /// <summary>
        /// Reset to 0 by start; codes 10010 to 10030 come from input and initialization, while
        /// start itself assigns 10110, 10120 and 10210 when a later step fails.
        /// </summary>
        public int errorCode;
        private double SingleMatchRangeInSeconds = 2.0;

        /// <summary>
        /// Parallel arrays: index i in keyString, matchString and intMatchScore is result row i, in
        /// the order Results_1N returns them.
        /// </summary>
        private int InitialElement;
        private string[] keyString;
        private string[] matchString;
        private int[] intMatchScore;

        /// <summary>
        /// One row per region found by skf, with the region's 1-based number within its key group
        /// in flagMatchIntPreprocessing; PreprocessingElement is the array length.
        /// </summary>
        private int PreprocessingElement;
        private string[] keyStringPreprocessing;
        private string[] matchStringPreprocessing;
        private int[] intMatchScorePreprocessing;
        private int[] flagMatchIntPreprocessing;

        private int ProcessingElement;
        private string[] keyStringProcessing;
        private float[] keyStringStart;
        private float[] keyStringLength;
        private string[] matchStringProcessing;
        private float[] matchStringStart;
        private float[] matchStringLength;
        private int[] intMatchScoreProcessing;

        public VideoMatchingAnalysis(Helper70 h)
        {
            this.h70 = h;
            this.skf = new SingleKeyFrame(h);
            this.sk = new SingleKey(h);
        }

        /// <summary>
        /// Returns false with code 10010 only for null; an empty result set passes here and is
        /// rejected by initialization.
        /// </summary>
        public bool setInput(Results_1N theResults1)
        {
            if (theResults1 == null)
            {
                this.errorCode = 10010;
                return false;
            }
            this.theResults = theResults1;
            return true;
        }

        private bool initialization() {
            // A zero count gives code 10020, so the later steps can assume at least one row.
            this.InitialElement = this.theResults.getNumberOfMatches();
            if (this.InitialElement == 0)
            {
                this.errorCode = 10020;
                return false;
            }
            try
            {

                this.keyString = new string[this.InitialElement];
                this.matchString = new string[this.InitialElement];
                this.intMatchScore = new int[this.InitialElement];

                for (int i = 0; i < this.InitialElement; i++)
                {
                    this.keyString[i] = this.theResults.getS(i);
                    this.matchString[i] = this.theResults.getImageID(i);
                    // Score text that is not an integer, such as "12.5" or "", throws
                    // FormatException, which is caught below as code 10030 and leaves the arrays
                    // partly filled.
                    this.intMatchScore[i] =int.Parse(this.theResults.getScore(i));
                }
            }
            catch (Exception e)
            {
                this.errorCode = 10030;
                this.h70.appendText(e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads straight from theResults rather than the parsed arrays, so scores print as their
        /// raw text.
        /// </summary>
        private bool printInitialArrays() {
            try
            {
                this.h70.appendText("\n\nKey_ID\tMatchedID\tScore\n\n");
                for (int j = 0; j < this.InitialElement; j++)
                {
                    this.h70.appendText(this.theResults.getS(j) + "\t" + this.theResults.getImageID(j) + "\t" + this.theResults.getScore(j) + "\n");
                }
            }
            catch (Exception e)
            {
                this.errorCode = 10040;
                this.h70.appendText(e.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Counting pass: sums the region counts that skf reports for each key group, so
        /// preprocessing_FillArray can size its arrays.
        /// </summary>
        private bool preprocessing_GetDemension()
        {
            try
            {
                if (this.InitialElement == 0)
                {
                    return false;
                }
                this.PreprocessingElement = 0;
                string keyName = "";

                // Buffers are sized to InitialElement because one group can hold every row; they
                // are reused per group, so only the first regionIndex slots belong to the current
                // group and later slots may hold rows from an earlier, larger group.
                string[] regionMatchString = new string[this.InitialElement];
                int[] regionMatchInt = new int[this.InitialElement];

                int i = 0;
                int regionIndex = 0;
                // Only adjacent rows are grouped: keys A, A, B, A give three groups [A,A], [B],
                // [A], so a key gets one group only if its rows arrive together.
                while (i < this.InitialElement)
                {
                    keyName = this.keyString[i];
                    regionIndex = 0;
                    regionMatchString[regionIndex] = this.matchString[i];
                    regionMatchInt[regionIndex] = this.intMatchScore[i];
                    i++;
                    regionIndex++;
                    if (i < this.InitialElement)
                    {

                        for (; (i < this.InitialElement) && keyName.Equals(this.keyString[i]); )
                        {
                            regionMatchString[regionIndex] = this.matchString[i];
                            regionMatchInt[regionIndex] = this.intMatchScore[i];
                            i++;
                            regionIndex++;
                        }
                    }
                    if (this.canPrint)
                    {
                        this.h70.appendText("\n" + keyName + "\n");
                        for (int j = 0; j < regionIndex; j++)
                        {
                            this.h70.appendText("\t" + regionMatchString[j] + " " + regionMatchInt[j] + "\n");
                        }
                    }
                    if (this.skf == null)
                    {
                        h70.appendText("Key frame Object Null!\n");
                        return false;
                    }
                    // The row count regionIndex is passed with the buffers so skf can tell this
                    // group's rows from stale slots.
                    if (this.skf.setData(regionIndex, keyName, regionMatchString, regionMatchInt) == false)
                    {
                        h70.appendText("Key frame Object: data fill fail!\n");
                        return false;
                    }

                    int num = this.skf.getNumberOfRegion();
                    // A -1 region count aborts the whole pass, and start then reports 10110.
                    if (num == -1)
                    {
                        h70.appendText("No data!\n");
                        return false;
                    }
                    if (canPrint)
                    {
                        h70.appendText("Region = " + num + "\n");
                    }

                    // Example: groups yielding 1, 3 and 2 regions give PreprocessingElement = 6,
                    // the length of every preprocessing array.
                    this.PreprocessingElement += num;
                }

                if (this.canPrint)
                {
                    this.h70.appendText("Count = " + this.InitialElement + " " + this.PreprocessingElement + "\n");
                }
            }
            catch (Exception e)
            {
                h70.appendText("Video Matching Analysis: " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Repeats the counting pass's grouping and setData calls, so each group should yield the
        /// same region count and preIndex should end exactly at PreprocessingElement; a larger
        /// count would write past the arrays, throw, and be caught as a false return.
        /// </summary>
        private bool preprocessing_FillArray()
        {

            try
            {
                if (this.InitialElement == 0)
                {
                    return false;
                }
                this.keyStringPreprocessing = new string[this.PreprocessingElement];
                this.matchStringPreprocessing = new string[this.PreprocessingElement];
                this.intMatchScorePreprocessing = new int[this.PreprocessingElement];
                this.flagMatchIntPreprocessing = new int[this.PreprocessingElement];

                int preIndex = 0;

                string keyName = "";

                string[] regionMatchString = new string[this.InitialElement];
                int[] regionMatchInt = new int[this.InitialElement];

                int i = 0;
                int regionIndex = 0;
                while (i < this.InitialElement)
                {
                    keyName = this.keyString[i];
                    regionIndex = 0;
                    regionMatchString[regionIndex] = this.matchString[i];
                    regionMatchInt[regionIndex] = this.intMatchScore[i];
                    i++;
                    regionIndex++;
                    if (i < this.InitialElement)
                    {
                        for (; (i < this.InitialElement) && keyName.Equals(this.keyString[i]); )
                        {
                            regionMatchString[regionIndex] = this.matchString[i];
                            regionMatchInt[regionIndex] = this.intMatchScore[i];
                            i++;
                            regionIndex++;
                        }
                    }
                    if (this.canPrint)
                    {
                        this.h70.appendText("\n" + keyName + "\n");
                        for (int j = 0; j < regionIndex; j++)
                        {
                            this.h70.appendText("\t" + regionMatchString[j] + " " + regionMatchInt[j] + "\n");
                        }
                    }
                    if (this.skf == null)
                    {
                        h70.appendText("Key frame Object Null!\n");
                        return false;
                    }
                    if (this.skf.setData(regionIndex, keyName, regionMatchString, regionMatchInt) == false)
                    {
                        h70.appendText("Key frame Object: data fill fail!\n");
                        return false;
                    }

                    int num = this.skf.getNumberOfRegion();
                    if (num == -1)
                    {
                        h70.appendText("No data!\n");
                        return false;
                    }

                    if (canPrint)
                    {
                        h70.appendText("Region = " + num + "\n");
                    }


                    // A single region takes the best match through the get_1Max calls with flag 1;
                    // a group reporting 0 regions adds no rows.
                    if (num == 1)
                    {
                        this.keyStringPreprocessing[preIndex] = keyName;
                        this.matchStringPreprocessing[preIndex] = this.skf.get_1MaxMatchString();
                        this.intMatchScorePreprocessing[preIndex] = this.skf.get_1MaxScoreInt();
                        this.flagMatchIntPreprocessing[preIndex] = 1;
                        preIndex++;
                    }
                    else
                    {
                        // setUp_getN is called before the per-region reads, which take region
                        // numbers 1 to num, and each region's number k becomes its flag.
                        this.skf.setUp_getN();
                        for (int k = 1; k <= num; k++)
                        {
                            this.keyStringPreprocessing[preIndex] = keyName;
                            this.matchStringPreprocessing[preIndex] = this.skf.get_NMaxMatchString(k);
                            this.intMatchScorePreprocessing[preIndex] = this.skf.get_NMaxScoreInt(k);
                            this.flagMatchIntPreprocessing[preIndex] = k;
                            preIndex++;
                        }
                    }
                }
                if (this.canPrint)
                {
                    this.h70.appendText("Count = " + this.InitialElement + " " + this.PreprocessingElement + "\n");
                }
            }
            catch (Exception e)
            {
                h70.appendText(e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prefixes each row with its index; if the preprocessing arrays were never built, the
        /// NullReferenceException is caught and reported as code 10140.
        /// </summary>
        private bool printPreprocessingArrays()
        {
            try
            {
                this.h70.appendText("\n\nKey_ID\tMatchedID\tScore\tFlag\n\n");
                for (int k = 0; k < this.keyStringPreprocessing.Length; k++)
                {
                    this.h70.appendText("" + k + " " + this.keyStringPreprocessing[k] + "\t" + this.matchStringPreprocessing[k] + "\t" + this.intMatchScorePreprocessing[k] + "\t" + this.flagMatchIntPreprocessing[k] + "\n");
                }
            }
            catch (Exception e)
            {
                this.errorCode = 10140;
                this.h70.appendText(e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Strips the last two underscore-separated parts: "clipA_3_17" is cut to "clipA_3" and
        /// then to "clipA". With fewer than two underscores, Substring gets a length of -1 and
        /// throws, so the method logs the exception and returns null; null input is returned as
        /// null.
        /// </summary>
        private string getName(string s)
        {
            try
            {
                if (s == null) return s;
                int i = s.LastIndexOf('_');
                String tName = s.Substring(0, i);
                i = tName.LastIndexOf('_');
                String fName = tName.Substring(0, i);
                return fName;
            }
            catch (Exception e)
            {
                h70.appendText(e.ToString() + "\n");
                return null;
            }
        }

        /// <summary>
        /// Regroups the preprocessing rows by getName, so adjacent rows whose keys differ only in
        /// the last two parts, such as "clipA_3_17" and "clipA_4_2", reach SingleKey as one group.
        /// </summary>
        private bool processing_GetDimension() {
            try
            {
                // Recomputed from the filled array rather than trusted from the counting pass.
                this.PreprocessingElement = this.keyStringPreprocessing.Length;
                if (this.canPrint)
                {
                    h70.appendText("\t" + this.PreprocessingElement + "\n");
                }
                if (this.PreprocessingElement == 0)
                {
                    return false;
                }
                string keyName = "";

                // As in the preprocessing passes, these buffers are reused per group and only the
                // first regionIndex entries are passed on.
                string[] regionKeyString = new string[this.PreprocessingElement];
                string[] regionMatchString = new string[this.PreprocessingElement];
                int[] regionFlag = new int[this.PreprocessingElement];
                int[] regionScore = new int[this.PreprocessingElement];


                // New builders on each run, so the report holds only this run's groups; sb uses
                // "\n" line ends and sbFile uses "\r\n".
                this.sk.sb = new System.Text.StringBuilder();
                this.sk.sbFile = new System.Text.StringBuilder();

                sk.sb.Append("\n\tKey Video\tStart (sec)\tLength (sec)\tMatched Video\tStart (sec)\tLength (sec)\tScore(Absolute)\tScore(Relative)\n");
                // The header row is written to both builders before any group is processed.
                sk.sbFile.Append("" + '\r' + '\n' + "\tKey Video\tStart (sec)\tLength (sec)\tMatched Video\tStart (sec)\tLength (sec)\tScore(Absolute)\tScore(Relative)" + '\r' + '\n');
                int i = 0;
                int regionIndex = 0;
                while (i < this.PreprocessingElement)
                {
                    // If getName gives null for a group's first row, the keyName.Equals call below
                    // throws NullReferenceException, the step returns false, and start reports
                    // 10210.
                    keyName = getName(this.keyStringPreprocessing[i]);
                    regionIndex = 0;
                    regionKeyString[regionIndex] = this.keyStringPreprocessing[i];
                    regionMatchString[regionIndex] = this.matchStringPreprocessing[i];
                    regionFlag[regionIndex] = this.flagMatchIntPreprocessing[i];
                    regionScore[regionIndex] = this.intMatchScorePreprocessing[i];
                    if (canPrint)
                    {
                        h70.appendText("\t" + regionIndex + " " + keyName + " " + regionKeyString[regionIndex] +
                                           " " + regionMatchString[regionIndex] +
                                           " " + regionScore[regionIndex] +
                                           " " + regionFlag[regionIndex] +
                                           "\n");
                    }
                    i++;
                    regionIndex++;
                    if (i < this.PreprocessingElement)
                    {
                        // A later row whose name is null or different ends the group, because
                        // Equals returns false for it.
                        for (; (i < this.PreprocessingElement) && keyName.Equals(getName(this.keyStringPreprocessing[i])); )
                        {

                            regionKeyString[regionIndex] = this.keyStringPreprocessing[i];
                            regionMatchString[regionIndex] = this.matchStringPreprocessing[i];
                            regionFlag[regionIndex] = this.flagMatchIntPreprocessing[i];
                            regionScore[regionIndex] = this.intMatchScorePreprocessing[i];
                             if (canPrint)
                             {
                                h70.appendText("\t" + regionIndex + " " + keyName + " " + regionKeyString[regionIndex] +
                                                   " " + regionMatchString[regionIndex] +
                                                   " " + regionScore[regionIndex] +
                                                   " " + regionFlag[regionIndex] +
                                                   "\n");
                            }
                            i++;
                            regionIndex++;
                        }
                    }
                    if (this.canPrint)
                    {
                        this.h70.appendText("\n" + keyName + "\n");
                        for (int j = 0; j < regionIndex; j++)
                        {
                            this.h70.appendText("\t" + j + " " + regionKeyString[j] + " " + regionMatchString[j] + " " + regionScore[j] + " " + regionFlag[j] + "\n");
                        }
                    }
                    // Each group is loaded into sk with setData and then processed by sk.start, in
                    // that order.
                    sk.setData(regionIndex, keyName, regionKeyString, regionMatchString, regionFlag,regionScore);
                    sk.start();
                    // A blank line in both builders separates one group from the next.
                    sk.sb.Append("\n");
                    sk.sbFile.Append("" + '\r' + '\n');

                }
                // The whole SingleKey text is written to h70 once, after every group has been
                // processed.
                this.h70.appendText(sk.toString() + "\n");
            }
            catch (Exception e)
            {
                h70.appendText(e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the steps in a fixed order, each depending on the arrays built by the one before;
        /// returns 0 on success or the error code of the first failing step.
        /// </summary>
        public int start(Results_1N theResults1) {

            bool done = false;
            // Cleared first so that a code from an earlier run cannot be returned after a
            // successful one.
            this.errorCode = 0;
            done = setInput(theResults1);
            if (!done)
            { return this.errorCode; }

            done = initialization();
            if (!done)
            { return this.errorCode; }

            // The three later steps do not set errorCode themselves, so start assigns one code for
            // each step.
            done = preprocessing_GetDemension();
            if (!done)
            { this.errorCode = 10110; return this.errorCode; }


            done = preprocessing_FillArray();
            if (!done)
            { this.errorCode = 10120; return this.errorCode; }

            done = processing_GetDimension();
            if (!done)
            { this.errorCode = 10210; return this.errorCode; }

            // Success means every pass finished; the report is then available through toString and
            // toStringFile.
            return 0;
        }

        /// <summary>
        /// Returns SingleKey's text, which holds this run's report once start has reached the
        /// processing step.
        /// </summary>
        public string toString() {
            return this.sk.toString();
        }
        /// <summary>
        /// Returns SingleKey's file text, the same report built with "\r\n" line ends.
        /// </summary>
        public string toStringFile()
        {
            return this.sk.toStringFile();
        }
    }





}
