/*
 * Holds the shared state behind the neural net layer: the owner, the collaborating filters, two
 * abmNeuralLayerAbmData records, the segment locator and its helpers, and string fields describing
 * the current match. The constructor stores its arguments, then builds the display helper and the
 * segment locator on the owner's display. It then wraps that locator in a settings helper, creates
 * the auto-segment and interface objects, and applies initial locator settings.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralFilter70;

using Peldador.PolyApplet63;


namespace Peldador.TransApplet70.NeuralNet70 {
    class NeuralNetLayerData {
        /// <summary>
        /// Two separate records: the working settings and a default set, both created at
        /// construction.
        /// </summary>
        internal abmNeuralLayerAbmData abmnlabmdata = new abmNeuralLayerAbmData();
        internal abmNeuralLayerAbmData defaultData = new abmNeuralLayerAbmData();

        internal ImagePacket70.ImagePacket70 imagePacket;
        internal ReductionFilter70.ReductionFilter70 reductionFilter;
        internal ImageSignatureFilter70.ImageSignatureFilter signatureFilter;
        internal BioFilter70.BioFilter bf70;
        internal NeuralFilter70.NeuralFilter nf70;
        internal bool canPrint;
        internal PolyApplet63_SegLocator abmSeg;

        internal abmNeuralLayerAbmHelperSeg abmHelperSeg;
        internal abmNeuralLayerAutoSeg abmAutoSeg;
        internal abmNeuralLayerInterface abmInterface;

        internal abmNeuralLayerTrain abmnlt;
        internal abmNeuralLayerSearch abmnls;

        internal int adviseSum;
        internal int adviseCount;

        /// <summary>
        /// The current match details are kept as strings: the coordinates, size and R start at "0",
        /// the rest empty.
        /// </summary>
        internal string currentName = "";
        internal string currentPath = "";
        internal string currentID = "";
        internal string currentX = "0";
        internal string currentY = "0";
        internal string currentW = "0";
        internal string currentH = "0";
        internal string currentR = "0";
        internal string currentScore = "";
        internal string currentIndex = "";

        

        internal NeuralNet70 owner;
        internal Helper70.Helper70 f;

        public NeuralNetLayerData(NeuralNet70 owner1, ImagePacket70.ImagePacket70 imagePacket1, ReductionFilter70.ReductionFilter70 reductionFilter1, 
            ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, BioFilter70.BioFilter bf701, NeuralFilter70.NeuralFilter nf701)
		{
            owner = owner1;
            imagePacket = imagePacket1;
            reductionFilter = reductionFilter1;
            signatureFilter = signatureFilter1;
            bf70 = bf701;
            nf70 = nf701;
            // Both f and abmSeg write to owner.display, so the owner must have set it before this
            // constructor runs.
            f = new Helper70.Helper70(owner.display);

            abmSeg = new PolyApplet63_SegLocator(owner.display);
            // The helper wraps this same locator, so any change made through it reaches abmSeg.
            abmHelperSeg = new abmNeuralLayerAbmHelperSeg(abmSeg);
            abmAutoSeg = new abmNeuralLayerAutoSeg();
            // The cast only succeeds when the object being built is a NeuralNetLayer; a plain
            // NeuralNetLayerData would throw InvalidCastException here.
            abmInterface = new abmNeuralLayerInterface((NeuralNetLayer)this);
            //update ABM two Seg Size , etc
            init_abmSeg();
		 }

       

        //call init ABMSeg
        private void init_abmSeg() {

            // The symmetry dimension covers cells 0 to W*H-1 of the locator's grid before
            // translation symmetry is chosen.
            abmSeg.setSymDimension(0, abmSeg.abm.gd.neuralW * abmSeg.abm.gd.neuralH - 1, abmSeg.abm.gd.neuralW, abmSeg.abm.gd.neuralH);
            abmSeg.setSymmetry(PolyApplet63.PolyApplet63.SymxyTranslation2D);
            abmSeg.setLineBreaker(abmSeg.abm.gd.neuralW, abmSeg.abm.gd.neuralW * 2, abmSeg.abm.gd.neuralW * 3, abmSeg.abm.gd.neuralW * 4);
            // Field initializers run before the constructor body, so abmnlabmdata already exists
            // here and its image type is the locator's starting value.
            abmSeg.setImageType(abmnlabmdata.iB_imageType);
            // Blurring 5 and sensitivity 50 are fixed starting values; they do not come from
            // abmnlabmdata.
            abmSeg.setBlurring(5);
            abmSeg.setSensitivity(50); 
        }
		  

        /// <summary>
        /// Text output goes through the Helper70 built on the owner's display.
        /// </summary>
        internal void appendText(String s){
            f.appendText(s);
        }

        internal void setText(String s) { 
            f.setText(s);
        }

    }
}
