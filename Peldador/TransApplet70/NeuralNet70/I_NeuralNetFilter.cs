/*
 * Declares the contract for a bitmap filter with three groups of calls: training from a Bitmap or
 * a file path, retraining from the same inputs, and matching that returns a Results_1N or a bool.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.NeuralNet70
{
    /// <summary>
    /// Summary description for I_NeuralNetFilter
    /// </summary>
    public interface I_NeuralNetFilter
    {
        //training (one entry first)
        bool train(Bitmap img);
        bool train(String sPath);
        /// <summary>
        /// Every training and retraining input has an overload with extra integers x, y, w and h.
        /// </summary>
        bool train(Bitmap img, int x, int y, int w, int h);
        bool train(String sPath, int x, int y, int w, int h);

        //retraining (multiple entries)
        bool retrain(Bitmap img);
        bool retrain(String sPath);
        bool retrain(Bitmap img, int x, int y, int w, int h);
        bool retrain(String sPath, int x, int y, int w, int h);

        //findMatch
        Results_1N.Results_1N findMatch11(Bitmap img1);
        Results_1N.Results_1N findMatch11(String path1);
        Results_1N.Results_1N findMatch1N(String[] fileList);
        /// <summary>
        /// Unlike the findMatch11 and findMatch1N calls, these two return only a bool and take an
        /// extra c1File path, so the caller gets no Results_1N.
        /// </summary>
        bool findMatchNN(String[] fileList, String c1File);
        bool findMatchNM(String[] keyList, String[] libraryList, String c1File);
    }
}
