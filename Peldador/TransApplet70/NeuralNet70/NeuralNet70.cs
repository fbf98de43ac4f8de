/*
 * Exposes the I_NeuralNetFilter operations by forwarding nearly every call to one NeuralNetLayer,
 * which the constructor builds from the image packet, reduction, signature, bio and neural filters
 * it is given. Training, retraining and the 1:1, 1:N, N:N and N:M matches pass straight through,
 * as do the parameter getters and setters, some under different layer names. The one call with its
 * own logic is setNeuralNet: it ignores indexes outside 0..5, then reconfigures the
 * representation, line breakers, symmetry dimension and reduction-filter size in that order, and
 * prints the resulting net size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Peldador.PolyApplet63;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.NeuralNet70 {
    /// <summary>
    /// The layer and message window are built once in the constructor and never replaced, so every
    /// call below works on the same layer state.
    /// </summary>
    public class NeuralNet70 : I_NeuralNetFilter
    {
        internal RichTextBox display;
        internal MessageWindow msg;
        internal NeuralNetLayer nnLayer;

        public int BYPASS;
        public int TRAINED=1;

        public NeuralNet70(RichTextBox display1, ImagePacket70.ImagePacket70 imagePacket1, ReductionFilter70.ReductionFilter70 reductionFilter1, 
         ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, BioFilter70.BioFilter bf701, NeuralFilter70.NeuralFilter nf701)
		{
            // display must be set before the layer is built, because the layer data constructor
            // reads owner.display.
            display = display1;
            // The message window and the layer both write to the same display box.
            msg = new MessageWindow(display);
            nnLayer = new NeuralNetLayer(this, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701);
        }



        /// <summary>
        /// Each train and retrain call takes either a Bitmap or a file path, and optionally a
        /// rectangle x, y, w, h, and returns the layer's bool result unchanged.
        /// </summary>
        public bool train(Bitmap img) { return nnLayer.train(img); }
        public bool train(string sPath) { return nnLayer.train(sPath); }
        public bool train(Bitmap img, int x, int y, int w, int h) { return nnLayer.train(img, x, y, w, h); }
        public bool train(string sPath, int x, int y, int w, int h) { return nnLayer.train(sPath, x, y, w, h); }
        //--
        public bool retrain(Bitmap img) { return nnLayer.retrain(img); }
        public bool retrain(string sPath) { return nnLayer.retrain(sPath); }
        public bool retrain(Bitmap img, int x, int y, int w, int h) { return nnLayer.retrain(img, x, y, w, h); }
        public bool retrain(string sPath, int x, int y, int w, int h) { return nnLayer.retrain(sPath, x, y, w, h); }



        /// <summary>
        /// A 1:1 match against a single image or path; the Results_1N object comes from the layer
        /// as is.
        /// </summary>
        public Results_1N.Results_1N findMatch11(Bitmap img1)
        {
            return nnLayer.findMatch11(img1);
        }

        public Results_1N.Results_1N findMatch11(String path1)
        {
            return nnLayer.findMatch11(path1);
        }
        

        /// <summary>
        /// Writes each entry of sDir to the display, one per line; an empty array writes nothing
        /// and a null array throws on sDir.Length.
        /// </summary>
        void test(String[] sDir){
            for(int i =0; i<sDir.Length; i++){
                nnLayer.appendText(sDir[i]+"\n");
            }
        }


        /// <summary>
        /// Matches a list of files and returns a result object, whereas the NN and NM forms below
        /// return only a bool and take a c1File name as well.
        /// </summary>
        public Results_1N.Results_1N findMatch1N(String[] fileList)
        {
            return nnLayer.findMatch1N(fileList);
        }


        public bool findMatchNN(String[] fileList, String c1File)
        {
            return nnLayer.findMatchNN(fileList, c1File);

 
        }

        public bool findMatchNM(String[] keyList, String[] libraryList, String c1File)
        {
            return nnLayer.findMatchNM(keyList, libraryList, c1File);
        }

        public bool findMatchNN(String[] fileList, int x, int y, int w, int h, String c1File)
        {
            return nnLayer.findMatchNN(fileList, x, y, w, h, c1File);
        }

        public bool findMatchNM(String[] keyList, String[] libraryList, int x, int y, int w, int h, String c1File)
        {
            return nnLayer.findMatchNM(keyList, libraryList, x, y, w, h, c1File);
        }


        //NeuralNetwork Representation List Options
        // Cartesian=0,Log-Polar=1,ACT=2,ACT Flip=3,Log-Polar ACT=4,Log-Polar ACT Flip=5;
        public void setNeuralNet(int x)
        {
            //Neural Net: Representation 
            if (x >= 0 && x <= 5)
            {
                // Out-of-range indexes never reach this call, so the representation stays
                // unchanged for them.
                Com_representationSeg(x);

                // Reads the width and height after the change, so it prints the size the new
                // representation left in gd.
                nnLayer.appendText("Neural Net: " + nnLayer.abmSeg.abm.gd.neuralW + " x " + nnLayer.abmSeg.abm.gd.neuralH + "\n");
            }
        }
        /// <summary>
        /// Sets the representation first; the next steps read gd.neuralW and gd.neuralH afterwards,
        /// so they use whatever size it leaves. Line breakers fall at multiples of the width: with
        /// neuralW = 100 they are 100, 200, 300 and 400. The symmetry dimension spans cells 0 to
        /// W*H-1, so 100 x 100 gives 0..9999.
        /// </summary>
        void Com_representationSeg(int iB_representation)
        {
            nnLayer.abmSeg.abm.setRepresentation(iB_representation);
            //LineBreaker
            nnLayer.abmSeg.abm.setLineBreaker(nnLayer.abmSeg.abm.gd.neuralW, nnLayer.abmSeg.abm.gd.neuralW * 2, nnLayer.abmSeg.abm.gd.neuralW * 3, nnLayer.abmSeg.abm.gd.neuralW * 4);
            // Symmetry command
            nnLayer.abmSeg.abm.setSymDimension(0, nnLayer.abmSeg.abm.gd.neuralW * nnLayer.abmSeg.abm.gd.neuralH - 1, nnLayer.abmSeg.abm.gd.neuralW, nnLayer.abmSeg.abm.gd.neuralH);
            // Only the width goes to the reduction filter; the height is not passed.
            nnLayer.reductionFilter.setNeuralNetWAndH(nnLayer.abmSeg.abm.gd.neuralW);


        }
        
        public int getNeuralNet()
        {
            // Returns the current representation index, in the same 0..5 scheme setNeuralNet
            // accepts.
            return nnLayer.abmSeg.abm.getRepresentation();
        }

        public String[] getNeuralNetNames()
        {
            return nnLayer.NeuralNetNames;
        }

        public int getNeuralNetDefaultIndex()
        {
            return nnLayer.NeuralNetDefaultIndex;
        }

        public void setSymmetry(int x)
        {
            nnLayer.setSymmetry(x);
        }

        public int getSymmetry()
        {
            return nnLayer.getSymmetry();
        }

        public void setRotationType(int x)
        {
            nnLayer.setRotationType(x);
        }

        public int getRotationType()
        {
            return nnLayer.getRotationType();
        }

        public void setTranslationType(int x)
        {
             nnLayer.setTranslationType(x);
        }

        public int getTranslationType()
        {
            return nnLayer.getTranslationType();
        }

        public void setScalingType(int x)
        {
            nnLayer.setScalingType(x);
        }

        public int getScalingType()
        {
            return nnLayer.getScalingType();
        }

        public void setSensitivity(int x)
        {
            nnLayer.setSensitivity(x);
        }
        public int getSensitivity()
        {
            return nnLayer.getSensitivity();
        }

        public void setBlurring(int x)
        {
            nnLayer.setBlurring(x);
        }

        public int getBlurring()
        {
            return nnLayer.getBlurring();
        }

        /// <summary>
        /// The internal and external thresholds are stored in the layer as weight cuts.
        /// </summary>
        public void setInternalThreshold(int x)
        {
            nnLayer.setInternalWeightCut(x);
        }

        public int getInternalThreshold()
        {
            return nnLayer.getInternalWeightCut();
        }
        public void setExternalThreshold(int x)
        {
            nnLayer.setExternalWeightCut(x);
        }

        public int getExternalThreshold()
        {
            return nnLayer.getExternalWeightCut();
        }

        public void setSegmentSize(int x)
        {
            nnLayer.setSegmentSize(x);
        }

        public int getSegmentSize()
        {
            return nnLayer.getSegmentSize();
        }

        /// <summary>
        /// Score type and image type share one layer setting: setScoreType and setImageType both
        /// call setImageType, and both getters read getImageType.
        /// </summary>
        public void setScoreType(int x)
        {
            nnLayer.setImageType(x);
        }

        public int getScoreType()
        {
            return nnLayer.getImageType();
        }

        public void setAutoSegment(int x)
        {
            nnLayer.setAutoSegment(x);
        }

        public int getAutoSegment()
        {
            return nnLayer.getAutoSegment();
        }

        public void setNeuralNetMode(int x)
        {
            nnLayer.setNeuralNetMode(x);
        }

        public int getNeuralNetMode()
        {
            return nnLayer.getNeuralNetMode();
        }

        public void setImageType(int i)
        {
            nnLayer.setImageType(i);
        }

        public int getImageType()
        {
            return nnLayer.getImageType();
        }

        /// <summary>
        /// The image width or height goes to the layer along with each segment coordinate or
        /// length.
        /// </summary>
        public void setSegmentX(int x, int imgW)
        {
            nnLayer.setSegmentX(x, imgW);
        }

        public int getSegmentX()
        {
            return nnLayer.getSegmentX();
        }
        public void setSegmentY(int x, int imgH)
        {
            nnLayer.setSegmentY(x, imgH);
        }

        public int getSegmentY()
        {
            return nnLayer.getSegmentY();
        }
        /// <summary>
        /// Segment width and height map to the layer's X and Y length setters.
        /// </summary>
        public void setSegmentW(int x, int imgW)
        {
            nnLayer.setSegmentXlength(x, imgW);
        }

        public int getSegmentW()
        {
            return nnLayer.getSegmentXlength();
        }

        public void setSegmentH(int x, int imgH)
        {
            nnLayer.setSegmentYLength(x, imgH);
        }

        public int getSegmentH()
        {
            return nnLayer.getSegmentYLength();
        }
    }
}
