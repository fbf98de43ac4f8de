/*
 * Turns a normalized image, given as a flat row-major int array, into the character grid position
 * that p.abmSeg.abm trains, retrains or matches against, and records where the taught segment
 * lies. datagenSeg is the entry the training code calls: it clears position, rebuilds the slSeg
 * helper for the current grid size and dispatches on a numeric code. Each path first fills
 * position through one of the make… builders, which also set firstj. Only after that do train33 or
 * retrain33 and the xmin2D…ymax2D bound reads run, because they all read the same shared position.
 * selectSeg instead matches the grid and copies the score and segment values into p's current
 * fields.
 */
using System;

namespace Peldador.TransApplet70.NeuralNet70
{
	class abmNeuralLayerInterface
	{
		private NeuralNetLayer p;

		private peldador8429 sl_gd;
		private peldador5378 sl;
		private peldador8429Seg sl_gdSeg;
		private peldador5378Seg slSeg;
		/// <summary>
		/// Index of the first cell in position holding '1' or higher, set by each make… builder; it
		/// stays at neuralW*neuralH when no cell is set.
		/// </summary>
		private int firstj;
		/// <summary>
		/// When false, selectSeg skips the match entirely and reports a total of 0.
		/// </summary>
		internal void setBioFilterresults(bool b) {
			bioFilterResults = b;
		}
		/// <summary>
		/// Shared grid with one char per cell at index column + row*neuralW; '0' (48) marks
		/// background. A grid larger than these 10000 cells indexes past the end, and the catch
		/// blocks then turn the call into 0.
		/// </summary>
		private char[] position = new char[10000];


		private bool bioFilterResults = true;
		public abmNeuralLayerInterface(NeuralNetLayer p1)
		{
			p = p1;
		}

		/**
		 * This method is for image training.
		 * @param	whichfile	int
		 * @param	tempmode1	int
		 * @param	Imgarray	int[]
		 * @param	new_h		int
		 * @param	new_w		int
		 * @return	long
		 */
		public long datagenSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			try {
			int a;
		  	int sum =0;
			int total;
			total = new_h*new_w;
			for (a = 0; a < total; a++)
	        {
		        if ( Imgarray[a] >= 49 ) sum++;
			}
			// Every cell is reset to '0' so that cells beyond the current grid keep nothing from
			// an earlier call.
			for (a = 0;a <10000; a++)
			{
		      position[a] = (char)48;
		    }
			// slSeg is rebuilt on each call so its symbol range and dimensions follow the current
			// grid; for example, a 100x100 grid gives bm_SymEnd 9999.
			sl_gdSeg = new peldador8429Seg(p.p.display);
			sl_gdSeg.bm_SymStart = 0 ;
			sl_gdSeg.bm_SymEnd = p.abmSeg.abm.gd.neuralW * p.abmSeg.abm.gd.neuralH - 1;
			sl_gdSeg.bm_SymxDim = p.abmSeg.abm.gd.neuralW ;
			sl_gdSeg.bm_SymyDim = p.abmSeg.abm.gd.neuralH ;
			slSeg = new peldador5378Seg(sl_gdSeg);
			if (p.canPrint)
			{
				appendText("datagen code = "+whichfile+"\n");
			}
			// Codes: 1 trains and 2 retrains on the whole image, 3 trains and 4 retrains on the
			// stored segment, and 6 matches; any other code falls through to 0.
			if (whichfile==1) {
			   return imageTrainSeg(whichfile, tempmode1, Imgarray, new_h,new_w);
			}
			else if (whichfile == 2){
			   return imageRetrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
			}
			else if (whichfile==3) {
		       return segTrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
	        }
		    else if (whichfile == 4) {
			   return segRetrainSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
		    }
		    else if (whichfile == 6) {
			   return selectSeg(whichfile, tempmode1, Imgarray, new_h, new_w);
		    }
		    } catch {
				appendText("Array Index Out Of Bounds Exception ");
			}
			return 0;
		}
		/// <summary>
		/// Retrains on the segment-limited grid, then stores the segment box and offset. An empty
		/// segment (sum 0) returns 0 before retrain33, so nothing is taught and the caller sees
		/// failure.
		/// </summary>
		private int segRetrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			if (p.canPrint)
			{
				appendText("SegLocator: train segemnt\n");
			}
		  	int sum =makeTrainPositionSegSegLocator(Imgarray,new_h, new_w);
			if (sum==0) {
				return 0;
			}
			// retrain33 and the bound reads below rely on position as just filled by the builder;
			// running them first would use the previous grid.
			p.abmSeg.abm.retrain33(1389652323,position,sum);
			if (p.canPrint)
			{
				appendText("SegLocator: train finish ...\n");
			}
			p.abmSeg.abm.setMinimumPixels();
			p.abmSeg.abm.setMaximumPixels();
		    int segX1,segY1,segX2,segY2;
		    segX1 = slSeg.xmin2D(position);
		    segX2 = slSeg.xmax2D(position);
		    segY1 = slSeg.ymin2D(position);
		    segY2 = slSeg.ymax2D(position);
			// segA is the column of the first set cell minus the box's left edge; for example,
			// neuralW 100, firstj 250 and segX1 40 give 250 % 100 = 50, then 10.
			int segA = firstj % p.abmSeg.abm.gd.neuralW;
			segA = segA - segX1;
			p.abmSeg.abm.setTranSmallSegment(segX1, segY1, segX2, segY2,segA);
			if (p.canPrint) {
				appendText("SegLocator: train done ...\n");
			}
			return sum;
		}

		/// <summary>
		/// Retrains on the full grid; unlike the segment path, it carries on even when sum is 0.
		/// </summary>
		private int imageRetrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
		  	int sum = makeTrainPositionSegLocator(Imgarray,new_h, new_w);
			p.abmSeg.abm.retrain33(1389652323,position,sum);
			p.abmSeg.abm.setMinimumPixels();
			p.abmSeg.abm.setMaximumPixels();
			int segX1,segY1,segX2,segY2;
			segX1 = slSeg.xmin2D(position);
			segX2 = slSeg.xmax2D(position);
			segY1 = slSeg.ymin2D(position);
			segY2 = slSeg.ymax2D(position);
			int segA = firstj % p.abmSeg.abm.gd.neuralW;
			segA = segA - segX1;
			p.abmSeg.abm.setTranSmallSegment(segX1, segY1, segX2, segY2,segA);


			return sum;
		}


		/// <summary>
		/// Copies the image into the top-left of the neuralW x neuralH grid and pads with '0' where
		/// the image is smaller. For example, an image 80 wide and 60 high on a 100x100 grid leaves
		/// columns 80..99 and rows 60..99 at '0'. Returns the count of set cells, adds that count
		/// to p.adviseSum and increments p.adviseCount.
		/// </summary>
		private int makeTrainPosition(int[] Imgarray, int new_h, int new_w) {
			int a;
			int j;
		  	int sum        = 0;
		
			try {
			for (j = 0; j<p.abmSeg.abm.gd.neuralH; j++) {
  	  	       for (a = 0; a < p.abmSeg.abm.gd.neuralW; a++) {
				        if (j < new_h && a < new_w) {
						   position[a + j*p.abmSeg.abm.gd.neuralW]      = (char)(Imgarray[j*new_w+a]);
						}
						else{
						   position[a + j*p.abmSeg.abm.gd.neuralW]      = (char)(48);
					    }
			      }
			}
			// Starts past the last cell so that the first set cell found lowers it.
			firstj = p.abmSeg.abm.gd.neuralW * p.abmSeg.abm.gd.neuralH;
			for (j = 0; j<p.abmSeg.abm.gd.neuralW*p.abmSeg.abm.gd.neuralH; j++) {
			  // Values below 49 in Imgarray, including the '0' padding, are not counted.
			  if (position[j]>='1') {
				   sum                  = sum + 1;
                   if (j<firstj) {
					    firstj = j;
				   }
			  }
			}
			p.adviseCount++;
			p.adviseSum    = p.adviseSum+sum;
			if (p.canPrint){
			   appendText("\n sum, new_h, new_w= "+sum+" "+new_h+" "+new_w+"\n");
			}
	 		// The debug view prints every second row and column of the first 10000 cells, read as
	 		// rows of 100, as 1 or 0.
	 		if (p.canPrint){
	             for (j      = 0; j < 100; j = j+2) {
	                 for (a  = 0; a < 100; a = a+2){ 
				        if ((position[100*j+a]-48) >0) {
					       appendText("1");
			  	        }
				        else{ 
						   appendText("0");
				        }
		             }
		             appendText("\n");
               }
            }
			if (p.canPrint)
			{
				appendText("sum ="+ sum +" \n");
			}


		} catch {
			appendText("Array Index Out Of Bounds Exception ");
			return 0;
		}
		return sum;
		

		}
		
		/// <summary>
		/// Works like makeTrainPosition but keeps only pixels inside the stored segment, scaled
		/// from the xw x yh frame onto the image. It falls back to the whole image when x00, y00,
		/// xw and yh are all 0, and it leaves the advise counters alone.
		/// </summary>
		private int makeTrainPositionSeg(int[] Imgarray, int new_h, int new_w) {
			if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.xw==0)&&(p.abmnlabmdata.yh==0)) {
				return makeTrainPosition(Imgarray, new_h, new_w);
			}
		   	int sum        = 0;
			
				try {
			int i,j;
			int Ax1;
			int Ax2;

			// The bounds are inclusive; for example, new_w 100, xw 400, x00 100 and x11 200 give
			// Ax1 = 100*100/400 = 25 and Ax2 = 100*300/400 = 75.
			Ax1 = new_w * p.abmnlabmdata.x00 / p.abmnlabmdata.xw;
			Ax2 = new_w * (p.abmnlabmdata.x00+p.abmnlabmdata.x11) / p.abmnlabmdata.xw;

			int Ay1;
			int Ay2;
			Ay1 = new_h * p.abmnlabmdata.y00 /p.abmnlabmdata.yh;
			Ay2 = new_h * (p.abmnlabmdata.y00+p.abmnlabmdata.y11)/p.abmnlabmdata.yh;
			// A segment that scales to 0..0 on both axes is treated as the whole image.
			if (Ax1==0 && Ax2==0 && Ay1==0 && Ay2 ==0) {
				return makeTrainPosition(Imgarray,new_h, new_w);
			}

			for (j = 0; j<p.abmSeg.abm.gd.neuralH; j++) {
  	  	       for (i = 0; i < p.abmSeg.abm.gd.neuralW; i++) {
				        if (j < new_h && i < new_w && i>=Ax1 && i<=Ax2 && j>=Ay1 && j<=Ay2) {
						   position[i + j*p.abmSeg.abm.gd.neuralW]      = (char)(Imgarray[j*new_w+i]);
						}
						else{
						   position[i + j*p.abmSeg.abm.gd.neuralW]      = (char)(48);
					    }
			      }
			}
			firstj = p.abmSeg.abm.gd.neuralW * p.abmSeg.abm.gd.neuralH;
			for (j = 0; j<p.abmSeg.abm.gd.neuralW*p.abmSeg.abm.gd.neuralH; j++) {
			  if (position[j]>='1') {
				   sum                  = sum + 1;
                   if (j<firstj) {
					    firstj = j;
				   }
			  }
			}
			if (p.canPrint)
			{
			   appendText("\n sum, new_h, new_w= "+sum+" "+new_h+" "+new_w+"\n");
			}
	 		if (p.canPrint){
	             for (j      = 0; j < 100; j = j+2) {
	                 for (i  = 0; i < 100; i = i+2){ 
				        if ((position[100*j+i]-48) >0) {
					       appendText("1");
			  	        }
				        else{ 
						   appendText("0");
				        }
		             }
		             appendText("\n");
               }
            }
			if (p.canPrint)
			{
				appendText("sum ="+ sum +" \n");
			}

			} catch {
				appendText("Array Index Out Of Bounds Exception ");
				return 0;
			}


		return sum;
		}
		
		/// <summary>
		/// Same whole-grid build as makeTrainPosition, including the advise counters, but any
		/// exception has its text printed before the method returns 0.
		/// </summary>
		private int makeTrainPositionSegLocator(int[] Imgarray, int new_h, int new_w) {
			int a;
			int j;
		  	int sum        = 0;
		
			try {
			for (j = 0; j<p.abmSeg.abm.gd.neuralH; j++) {
  	  	       for (a = 0; a < p.abmSeg.abm.gd.neuralW; a++) {
				        if (j < new_h && a < new_w) {
						   position[a + j*p.abmSeg.abm.gd.neuralW]      = (char)(Imgarray[j*new_w+a]);
						}
						else{
						   position[a + j*p.abmSeg.abm.gd.neuralW]      = (char)(48);
					    }
			      }
			}
			firstj = p.abmSeg.abm.gd.neuralW * p.abmSeg.abm.gd.neuralH;
			for (j = 0; j<p.abmSeg.abm.gd.neuralW*p.abmSeg.abm.gd.neuralH; j++) {
			  if (position[j]>='1') {
				   sum                  = sum + 1;
                   if (j<firstj) {
					    firstj = j;
				   }
			  }
			}
			p.adviseCount++;
			p.adviseSum    = p.adviseSum+sum;
			if (p.canPrint){
			   appendText("\n sum, new_h, new_w= "+sum+" "+new_h+" "+new_w+"\n");
			}
	 		if (p.canPrint){
	             for (j      = 0; j < 100; j = j+2) {
	                 for (a  = 0; a < 100; a = a+2){ 
				        if ((position[100*j+a]-48) >0) {
					       appendText("1");
			  	        }
				        else{ 
						   appendText("0");
				        }
		             }
		             appendText("\n");
               }
            }
			if (p.canPrint)
			{
				appendText("sum ="+ sum +" \n");
			}


		} catch (Exception e){
			appendText(e.ToString());
			return 0;
		}
		return sum;
		

		}



		/// <summary>
		/// Segment-limited builder without the whole-image fallback: the box always restricts the
		/// grid, and the advise counters are not touched.
		/// </summary>
		private int makeTrainPositionSegSegLocator(int[] Imgarray, int new_h, int new_w) {
		   	int sum        = 0;
			
				try {
			int i,j;
			int Ax1;
			int Ax2;
			// A zero xw or yh (no segment set) fails the division below; the catch gives a sum of
			// 0, on which the callers teach nothing.
			Ax1 = new_w * p.abmnlabmdata.x00 / p.abmnlabmdata.xw;
			Ax2 = new_w * (p.abmnlabmdata.x00+p.abmnlabmdata.x11) / p.abmnlabmdata.xw;

			int Ay1;
			int Ay2;
			Ay1 = new_h * p.abmnlabmdata.y00 /p.abmnlabmdata.yh;
			Ay2 = new_h * (p.abmnlabmdata.y00+p.abmnlabmdata.y11)/p.abmnlabmdata.yh;

			for (j = 0; j<p.abmSeg.abm.gd.neuralH; j++) {
  	  	       for (i = 0; i < p.abmSeg.abm.gd.neuralW; i++) {
				        // A pixel is kept only when it lies inside the image and inside the
				        // inclusive box Ax1..Ax2, Ay1..Ay2; every other cell becomes '0'.
				        if (j < new_h && i < new_w && i>=Ax1 && i<=Ax2 && j>=Ay1 && j<=Ay2) {
						   position[i + j*p.abmSeg.abm.gd.neuralW]      = (char)(Imgarray[j*new_w+i]);
						}
						else{
						   position[i + j*p.abmSeg.abm.gd.neuralW]      = (char)(48);
					    }
			      }
			}
			firstj = p.abmSeg.abm.gd.neuralW * p.abmSeg.abm.gd.neuralH;
			for (j = 0; j<p.abmSeg.abm.gd.neuralW*p.abmSeg.abm.gd.neuralH; j++) {
			  if (position[j]>='1') {
				   sum                  = sum + 1;
                   if (j<firstj) {
					    firstj = j;
				   }
			  }
			}
			if (p.canPrint)
			{
			   appendText("\n sum, new_h, new_w= "+sum+" "+new_h+" "+new_w+"\n");
			}
	 		if (p.canPrint){
	             for (j      = 0; j < 100; j = j+2) {
	                 for (i  = 0; i < 100; i = i+2){ 
				        if ((position[100*j+i]-48) >0) {
					       appendText("1");
			  	        }
				        else{ 
						   appendText("0");
				        }
		             }
		             appendText("\n");
               }
            }
			if (p.canPrint)
			{
				appendText("sum ="+ sum +" \n");
			}

			} catch {
				appendText("Array Index Out Of Bounds Exception ");
				return 0;
			}


		return sum;
		}


		/// <summary>
		/// Trains on the full grid, then records the bounding box of the set cells and the
		/// first-cell offset, in the same order as the retrain path.
		/// </summary>
		private int imageTrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
		  	int sum =makeTrainPositionSegLocator(Imgarray,new_h, new_w);
			p.abmSeg.abm.train33(1276494311,position,sum);
			p.abmSeg.abm.setMinimumPixels();
			p.abmSeg.abm.setMaximumPixels();

			int segX1,segY1,segX2,segY2;
			segX1 = slSeg.xmin2D(position);
			segX2 = slSeg.xmax2D(position);
			segY1 = slSeg.ymin2D(position);
			segY2 = slSeg.ymax2D(position);
			int segA = firstj % p.abmSeg.abm.gd.neuralW;
			segA = segA - segX1;
			p.abmSeg.abm.setTranSmallSegment(segX1, segY1, segX2, segY2,segA);
			return sum;
		}
		/// <summary>
		/// Trains on the grid built by makeTrainPositionSeg, so a zeroed segment falls back to the
		/// whole image.
		/// </summary>
		private int segTrain(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
		  	int sum =makeTrainPositionSeg(Imgarray,new_h, new_w);
			p.abmSeg.abm.train33(1276494311,position,sum);
			p.abmSeg.abm.setMinimumPixels();
			p.abmSeg.abm.setMaximumPixels();
		    int segX1,segY1,segX2,segY2;
		    segX1 = sl.xmin2D(position);
		    segX2 = sl.xmax2D(position);
		    segY1 = sl.ymin2D(position);
		    segY2 = sl.ymax2D(position);
			int segA = firstj % p.abmSeg.abm.gd.neuralW;
			segA = segA - segX1;
			p.abmSeg.abm.setTranSmallSegment(segX1, segY1, segX2, segY2,segA);
			return sum;
		}
		/// <summary>
		/// Trains on the segment-only grid; as in segRetrainSeg, an empty segment returns 0 before
		/// train33, and train_4_train reports that as failure.
		/// </summary>
		private int segTrainSeg(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
			if (p.canPrint) 
			{
				appendText("SegLocator: train segemnt\n");
			}
		  	int sum =makeTrainPositionSegSegLocator(Imgarray,new_h, new_w);
			if (sum==0) {
				return 0;
			}
			p.abmSeg.abm.train33(1276494311,position,sum);
			if (p.canPrint)
			{
				appendText("SegLocator: train finish ...\n");
			}

			p.abmSeg.abm.setMinimumPixels();
			p.abmSeg.abm.setMaximumPixels();
		    int segX1,segY1,segX2,segY2;
		    segX1 = slSeg.xmin2D(position);
		    segX2 = slSeg.xmax2D(position);
		    segY1 = slSeg.ymin2D(position);
		    segY2 = slSeg.ymax2D(position);
			int segA = firstj % p.abmSeg.abm.gd.neuralW;
			segA = segA - segX1;
			p.abmSeg.abm.setTranSmallSegment(segX1, segY1, segX2, segY2,segA);
			if (p.canPrint) {
				appendText("SegLocator: train done ...\n");
			}
			return sum;
		}
		/// <summary>
		/// Retrains on the makeTrainPositionSeg grid without updating the stored segment box.
		/// </summary>
		private int segRetrain(int whichfile, int tempmode1, int[] Imgarray, int new_h, int new_w) {
		  	int sum =makeTrainPositionSeg(Imgarray,new_h, new_w);
			p.abmSeg.abm.retrain33(1389652323,position,sum);
		return sum;
		}
		/// <summary>
		/// Matches the whole-image grid. retrieval42 runs only when bioFilterResults is set and
		/// both minRequirement and maxRequirement accept the set-cell count. Otherwise total stays
		/// 0, and a failed requirement prints "No match".
		/// </summary>
		public long selectSeg(int whichfile,int tempmode1,int[] Imgarray, int new_h, int new_w) {
		  int sum = makeTrainPosition(Imgarray,new_h, new_w);
			long total=0;
			if (bioFilterResults) {
			if (p.abmSeg.abm.minRequirement(sum)) {
			  if (p.abmSeg.abm.maxRequirement(sum)) {
				total = p.abmSeg.abm.retrieval42(1347428097, position, sum);
			  }
			  else {
			    appendText("No match\n"); 
			  }
			}
			else {
			    appendText("No match\n"); 
			}
			}
			// A positive total copies the score and the segment start, length and angle into p's
			// current string fields; otherwise only currentScore is set, to the total's text.
			if (total>0) {
			try {
		    p.currentScore = String.Concat("",total);
			p.currentX = String.Concat("",p.abmSeg.abm.getXSegStart());
			p.currentY = String.Concat("",p.abmSeg.abm.getYSegStart());
			p.currentW = String.Concat("",p.abmSeg.abm.getXSegLength());
			p.currentH = String.Concat("",p.abmSeg.abm.getYSegLength());
			p.currentR = String.Concat("",p.abmSeg.abm.getSegAngle());

			appendText("\t"+p.abmSeg.abm.getXSegStart()+"\t"+p.abmSeg.abm.getYSegStart()+"\t"+p.abmSeg.abm.getXSegLength()+"\t"+p.abmSeg.abm.getYSegLength()+"\t"+p.abmSeg.abm.getSegAngle()+"\n");
		} catch {
				appendText("Array Index Out Of Bounds Exception ");
			}

			}
			else {
		    p.currentScore = String.Concat("",total);
				
			}
			return total;
		}		
		private void appendText(String s) {
			p.f.appendText(s);
		}

		private void setText(String s) {
			p.f.setText(s);
		}

	}
}
