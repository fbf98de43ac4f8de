/*
 * Turns a video length in seconds into a fingerprint window made of a start offset, a span of N
 * seconds and a step between samples. setVideoLengthInSecond stores the length and runs process.
 * process walks an ordered chain of length tiers and fills all three values plus the status flag.
 * Short videos are covered from second 0 at fine steps, while longer ones skip an opening 50, 60
 * or 120 seconds and use coarser steps. The three getters read the stored result but give 0
 * whenever status is false, so a length must be set first.
 */
using System;

namespace Peldador.VideoFinder70
{
    public class FingerprintSetting
    {
        /// <summary>
        /// Last length passed to setVideoLengthInSecond; process reads only this field to pick the
        /// tier.
        /// </summary>
        private float videoLengthInSecond;

        // 0, 60, 120 etc
        private float videoFingerprintStart;

        // number of seconds to be fingerprinted. Multiple at least 1 sec
        private float videoFingerprintN;

        // Video fingerprint step size . Multiple of 1 sec
        private float videoFingerprintStep;

        private bool status;              // true means the class variables are set correctly.

        /// <summary>
        /// Fields start at 0 and status at false, so every getter returns 0 until a positive length
        /// is set.
        /// </summary>
        public FingerprintSetting()
        {

        }

        public bool setVideoLengthInSecond(float videoLengthInSecond1)
        {
            videoLengthInSecond = videoLengthInSecond1;
            // process assigns status itself and also returns it, so storing the return here keeps
            // the flag and this call's result the same.
            status = process();
            return status;
        }

        /// <summary>
        /// Tiers are tested in ascending order and the first match returns, so each check only
        /// needs its upper limit; reordering them would send lengths to the wrong tier. In every
        /// tier, start plus N stays at or below the smallest length of that tier, so for a positive
        /// length the window never runs past the given length.
        /// </summary>
        private bool process()
        {
            // Zero or negative lengths clear all three values and report failure.
            if (videoLengthInSecond <= 0)
            {
                videoFingerprintStart = 0;
                videoFingerprintN = 0;
                videoFingerprintStep = 0;
                status = false;
                return status;
            }
            // Up to 40 seconds, every whole second from the start is used: a length of 37.6 gives
            // N = 37, step 1. A length of exactly 40 lands here with N = 40, the same N as the
            // next tier.
            if (videoLengthInSecond <= 40) {
                videoFingerprintStart = 0;
                videoFingerprintN = (float)Math.Floor(videoLengthInSecond);
                videoFingerprintStep = 1;
                status = true;
                return status;
            }
            // From here up to 440 seconds, N is the tier's lower bound and the step is N / 40, so
            // N / step is 40: a length of 100 gives N = 80, step 2.
            if (videoLengthInSecond < 80) {
                videoFingerprintStart = 0;
                videoFingerprintN  = 40;
                videoFingerprintStep = 1;
                status = true;
                return status;
            }
            if (videoLengthInSecond < 120) {
		      videoFingerprintStart = 0;
		      videoFingerprintN  = 80;
		      videoFingerprintStep = 2;
		      status = true;
		      return status;
            }
		    if (videoLengthInSecond < 160) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 120;
			    videoFingerprintStep = 3;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 200) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 160;
			    videoFingerprintStep = 4;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 240) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 200;
			    videoFingerprintStep = 5;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 280) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 240;
			    videoFingerprintStep = 6;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 320) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 280;
			    videoFingerprintStep = 7;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 360) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 320;
			    videoFingerprintStep = 8;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 400) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 360;
			    videoFingerprintStep = 9;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 440) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 400;
			    videoFingerprintStep = 10;
			    status = true;
			    return status;
		    }
		    // Lengths from 440 up to 500 reuse the values of the previous tier, N = 400 and step
		    // 10.
		    if (videoLengthInSecond < 500) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 400;
			    videoFingerprintStep = 10;
			    status = true;
			    return status;
		    }
		    // From here up to 1050, N is again the tier's lower bound, but N / step is 50: 550 /
		    // 11, 600 / 12 and so on up to 1000 / 20.
		    if (videoLengthInSecond < 550) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 500;
			    videoFingerprintStep = 10;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 600) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 550;
			    videoFingerprintStep = 11;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 650) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 600;
			    videoFingerprintStep = 12;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 700) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 650;
			    videoFingerprintStep = 13;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 750) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 700;
			    videoFingerprintStep = 14;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 800) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 750;
			    videoFingerprintStep = 15;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 850) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 800;
			    videoFingerprintStep = 16;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 900) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 850;
			    videoFingerprintStep = 17;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 950) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 900;
			    videoFingerprintStep = 18;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1000) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 950;
			    videoFingerprintStep = 19;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1050) {
			    videoFingerprintStart = 0;
			    videoFingerprintN  = 1000;
			    videoFingerprintStep = 20;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1100) {
			    // A start of 50 plus N = 1000 ends at 1050, so the span fits every length of this
			    // tier.
			    videoFingerprintStart = 50;
			    videoFingerprintN  = 1000;
			    videoFingerprintStep = 20;
			    status = true;
			    return status;
		    }
		    // A start of 50 plus N = 1050 ends at 1100, the lower bound of this tier.
		    if (videoLengthInSecond < 1250) {
			    videoFingerprintStart = 50;
			    videoFingerprintN  = 1050;
			    videoFingerprintStep = 20;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1320) {
			    // From here start plus N is the tier's lower bound: 60 + 1190 = 1250.
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1190;
			    videoFingerprintStep = 20;
			    status = true;
			    return status;
		    }
		    // In this and the following fixed tiers, N / step is 60 (for example 1260 / 21), while
		    // start plus N still equals the tier's lower bound.
		    if (videoLengthInSecond < 1380) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1260;
			    videoFingerprintStep = 21;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1440) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1320;
			    videoFingerprintStep = 22;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1500) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1380;
			    videoFingerprintStep = 23;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1560) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1440;
			    videoFingerprintStep = 24;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1620) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1500;
			    videoFingerprintStep = 25;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1680) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1560;
			    videoFingerprintStep = 26;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1740) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1620;
			    videoFingerprintStep = 27;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond < 1800) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 1680;
			    videoFingerprintStep = 28;
			    status = true;
			    return status;
		    }
		    // Lengths below 1800 have already returned, so only a length of exactly 1800 reaches
		    // this branch: (1800 - 60) / 30 = 58, giving N = 1740.
		    if (videoLengthInSecond <= 1800) {
			    videoFingerprintStart = 60;
			    videoFingerprintN = 30 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 30);
			    videoFingerprintStep = 30;
			    status = true;
			    return status;
		    }
		    // From here on, N is computed as the largest multiple of the step that fits between
		    // the start and the video end. A length of 2000 gives floor(1940 / 30) = 64, so N =
		    // 1920 and the window ends at 1980.
		    if (videoLengthInSecond < 2400) {
			    videoFingerprintStart = 60;
			    videoFingerprintN  = 30 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 30);
			    videoFingerprintStep = 30;
			    status = true;
			    return status;
		    }
		    // Step 40: a length of 2500 gives (2500 - 60) / 40 = 61 exactly, so N = 2440 and the
		    // window ends at the video end.
		    if (videoLengthInSecond < 2800) {
			    videoFingerprintStart = 60;
			    videoFingerprintN = 40 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 40);
			    videoFingerprintStep = 40;
			    status = true;
			    return status;
		    }
		    // Step 50 with a 60-second start up to 3500 inclusive: a length of 3000 gives
		    // floor(2940 / 50) = 58, so N = 2900.
		    if (videoLengthInSecond <= 3500) {
			    videoFingerprintStart = 60;
			    videoFingerprintN = 50 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 50);
			    videoFingerprintStep = 50;
			    status = true;
			    return status;
		    }
		    // Beyond 3500 the start moves to 120 seconds: a length of 3600 gives floor(3480 / 50)
		    // = 69, so N = 3450.
		    if (videoLengthInSecond <= 4000) {
			    videoFingerprintStart = 120;
			    videoFingerprintN = 50 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 50);
			    videoFingerprintStep = 50;
			    status = true;
			    return status;
		    }
		    // Step 60 from here on; this tier and the next compute the same values as the final
		    // fallthrough, e.g. 4500 gives 4380 / 60 = 73, so N = 4380.
		    if (videoLengthInSecond <= 4800) {
			    videoFingerprintStart = 120;
			    videoFingerprintN = 60 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 60);
			    videoFingerprintStep = 60;
			    status = true;
			    return status;
		    }
		    if (videoLengthInSecond <= 5400) {
			    videoFingerprintStart = 120;
			    videoFingerprintN = 60 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 60);
			    videoFingerprintStep = 60;
			    status = true;
			    return status;
		    }
		    // Every length above 5400 uses start 120 and step 60 with no upper limit: 7200 gives
		    // floor(7080 / 60) = 118, so N = 7080.
		    videoFingerprintStart = 120;
		    videoFingerprintN = 60 * (float)Math.Floor((videoLengthInSecond - videoFingerprintStart) / 60);
		    videoFingerprintStep = 60;
		    status = true;
		    return status;
        }

        /// <summary>
        /// Each getter checks status, so before any set or after a failed one it returns 0 instead
        /// of the stored field.
        /// </summary>
        public float getVideoFingerprintStart()
        {
            if (status)
            {
                return videoFingerprintStart;
            }
            return 0;
        }

        public float getVideoFingerprintN()
        {
            if (status)
            {
                return videoFingerprintN;
            }
            return 0;
        }

        public float getVideoFingerprintStep()
        {
            if (status)
            {
                return videoFingerprintStep;
            }
            return 0;
        }

    }
}
