/*
 * Works like the PolyApplet63 helper but drives a PolyApplet63_SegLocator, the segment locator
 * that NeuralNetLayerData wraps as abmHelperSeg. updateABM maps variable codes to locator setters:
 * code 4 picks a symmetry kind, and 6 to 11, 13 and 14 each set one parameter. Codes 5, 12, 15 and
 * 16, and any unlisted code, do nothing. Each symmetry setter resizes the symmetry dimension to
 * the full grid before choosing the kind.
 */
using Peldador.PolyApplet63;

namespace Peldador.TransApplet70.NeuralNet70 {
	//Sets ABM 'stuff'
	class abmNeuralLayerAbmHelperSeg
	{
		/// <summary>
		/// The setters act on the locator itself, but grid sizes are read from its inner abm.gd.
		/// </summary>
		PolyApplet63_SegLocator abm;
		public abmNeuralLayerAbmHelperSeg(PolyApplet63_SegLocator abm1)
		   {
            this.abm = abm1;
		 }
		// Updates the ABM setting selected by the variable code
		internal void updateABM(int iVariableCode,int iSetting){
			// With no default branch, unknown codes pass through with no change and no error.
			switch (iVariableCode){
				case (4):	Com4_symmetry(iSetting);		break;
                case (6): abm.setTranslationType(iSetting); break;
                case (7): abm.setScalingType(iSetting); break;
                case (8): abm.setRotationType(iSetting); break;
                case (9): abm.setBlurring(iSetting); break;
                case (10): abm.setSensitivity(iSetting); break;
                case (11): abm.setInternalThreshold(iSetting); break;
                case (13): abm.setSegmentSize(iSetting); break;
                //call the important method to set the type of image in ABM
                case 14: abm.setImageType(iSetting); break;
                // These codes are recognised but leave the locator unchanged.
                case 5:
                case 12:
                case 15:
                case 16: break;
            }
		}
		/// <summary>
		/// Values other than 0 and 3 to 6 fall back to translation, so 1, 2 and negative numbers
		/// all select translation symmetry.
		/// </summary>
		void Com4_symmetry(int iSetting)		{ 
			if (iSetting==3) setSymmetryT();
			else if (iSetting==4 ) setSymmetryS();
			else if (iSetting==5 ) setSymmetryR();
			else if (iSetting==6 ) setSymmetrySR();
			else if (iSetting==0 ) deleteSymmetry();
			else setSymmetryT();
		}
		/// <summary>
		/// For a 32 x 16 grid the dimension runs from cell 0 to 511, then translation symmetry is
		/// set.
		/// </summary>
		public void setSymmetryT(){
            abm.setSymDimension(0, abm.abm.gd.neuralW * abm.abm.gd.neuralH - 1, abm.abm.gd.neuralW, abm.abm.gd.neuralH);
            abm.setSymmetry(PolyApplet63.PolyApplet63.SymxyTranslation2D);
		}
        public void setSymmetryS() {
            abm.setSymDimension(0, abm.abm.gd.neuralW * abm.abm.gd.neuralH - 1, abm.abm.gd.neuralW, abm.abm.gd.neuralH);
            abm.setSymmetry(PolyApplet63.PolyApplet63.SymxyScaling2D);
        }
        public void setSymmetryR() {
            abm.setSymDimension(0, abm.abm.gd.neuralW * abm.abm.gd.neuralH - 1, abm.abm.gd.neuralW, abm.abm.gd.neuralH);
            abm.setSymmetry(PolyApplet63.PolyApplet63.SymzRotate2D);
        }
        public void setSymmetrySR() {
            abm.setSymDimension(0, abm.abm.gd.neuralW * abm.abm.gd.neuralH - 1, abm.abm.gd.neuralW, abm.abm.gd.neuralH);
            abm.setSymmetry(PolyApplet63.PolyApplet63.SymzRotatexyScaling2D);
        }
        /// <summary>
        /// Only removes the symmetry; the dimension set earlier is left untouched.
        /// </summary>
        public void deleteSymmetry() {
            abm.deleteSymmetry();
        }
    }
}
