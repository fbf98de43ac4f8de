/*
 * Translates numeric variable codes into setter calls on one PolyApplet63 instance. updateABM
 * dispatches on the code: code 4 goes through a symmetry selector, and 6 to 11, 13 and 14 each go
 * to one setter. Codes 5, 12, 15 and 16, and any code not listed, change nothing. Every symmetry
 * setter first resets the symmetry dimension to the whole neuralW x neuralH grid, then picks the
 * symmetry kind.
 */
using Peldador.PolyApplet63;

namespace Peldador.TransApplet70.NeuralNet70 {
	//Sets ABM 'stuff'
	class abmNeuralLayerAbmHelper
	{
		/// <summary>
		/// Every call goes to this single instance; grid sizes come from its nested abm.gd.
		/// </summary>
		PolyApplet63.PolyApplet63 abm;
		public abmNeuralLayerAbmHelper(PolyApplet63.PolyApplet63 abm1)
		   {
            this.abm = abm1;
		 }
		// Updates the ABM setting selected by the variable code
		internal void updateABM(int iVariableCode,int iSetting){
			// The switch has no default, so an unlisted code such as 1 or 20 is silently ignored.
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
                // Listed codes that are accepted but have no effect here.
                case 5:
                case 12:
                case 15:
                case 16: break;
            }
		}
		/// <summary>
		/// Setting 3 selects translation, 4 scaling, 5 rotation, 6 rotation with scaling, and 0
		/// removes symmetry. Every other value, such as 1, 2 or 7, falls back to translation.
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
		/// With neuralW = 64 and neuralH = 64 the dimension spans cells 0..4095 before translation
		/// symmetry is applied.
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
        /// Removes symmetry without resetting the dimension, unlike the four setters above.
        /// </summary>
        public void deleteSymmetry() {
            abm.deleteSymmetry();
        }
    }
}
