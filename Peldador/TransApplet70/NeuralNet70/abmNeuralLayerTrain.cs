/*
 * Drives training and retraining of the network for one bitmap as a fixed sequence: reset the
 * flags, load the image and check the filters, settle the training segment, then hand the
 * normalized image to p.abmInterface.datagenSeg with a train or retrain code. The segment lives in
 * p.abmnlabmdata as x00, y00, x11 and y11 within an xw by yh frame. It is set by the caller or,
 * when iB_autoSegment is nonzero, computed from the normalized image. trained and canRetrain hold
 * the last outcome, and retrain refuses to run until a train or retrain has passed its final step.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.NeuralNet70
{
	class abmNeuralLayerTrain
	{
		private NeuralNetLayer p;

		/// <summary>
		/// paging, canRetrainSeg, RETRAIN and f are kept here but not read by any method
		/// of this class.
		/// </summary>
		private bool paging = true;
		private bool canRetrain;
		private bool canRetrainSeg;
		/// <summary>
		/// Set together with canRetrain from the final step's result, and cleared at the start of
		/// every train or retrain.
		/// </summary>
		private bool trained;
		/// <summary>
		/// Signature of the last bitmap loaded by getImage.
		/// </summary>
		internal ImageSignature trainSignature;
		internal Peldador.TransApplet70.Helper70.Helper70 f;

		private int TRAIN;
		private int RETRAIN = 1;



		public abmNeuralLayerTrain(NeuralNetLayer p1)
		{
			p = p1;
			f = new Peldador.TransApplet70.Helper70.Helper70(p.p.display);
		}

		public bool isTrained() {
			return trained;
		}

 /// <summary>
 /// Clears both flags first, so a run that stops before its last step leaves the object untrained
 /// and retrain blocked.
 /// </summary>
 private bool train_1_init() {
if (p.canPrint)
  {
	appendText("1. init\n");
  }
			trained = false;
			canRetrain = false;
	return true;
 }
 /// <summary>
 /// Runs the four steps in order and stops at the first one that returns false; exceptions are
 /// printed rather than thrown.
 /// </summary>
 public bool train(Bitmap bImg){
	 try {
				   
		bool result = train_1_init();
		if (result == false)
		   return false;
		   
		result = train_2_check(bImg);
		if (result == false)
		   return false;
		result = train_3_getTrainingSegment();
		if (result == false)
		{
			appendText("Invalid Segment!\n");
			return result;
		}

		result = train_4_train();
		// Both flags take the final step's result, so a failed training also blocks retrain.
		canRetrain = result;
		trained = result;
	 } 
	 catch (Exception e) {
		 appendText(e.ToString());
	 }
	return true;
 }
 
 /// <summary>
 /// Stores the segment on p against the bitmap's width and height before training.
 /// </summary>
 public bool train(Bitmap bImg, int x, int y, int w, int h){
 	  p.setSegmentX(x,bImg.Width);
	  p.setSegmentY(y, bImg.Height);
 	  p.setSegmentXlength(w,bImg.Width);
	  p.setSegmentYLength(h, bImg.Height);
	  return train(bImg);
 }
 
 /// <summary>
 /// Needs canRetrain from an earlier train or retrain that passed its final step; the steps mirror
 /// train but use retrain_2_check and retrain_4_retrain.
 /// </summary>
 public bool retrain(Bitmap bImg){
	if (canRetrain==false)
	   {
		  appendText("Please train first!\n");
		  return false;
	   }
	 try {
		bool result = train_1_init();
		if (result == false)
		   return false;
		result = retrain_2_check(bImg);
		if (result == false)
		   return false;
		result = train_3_getTrainingSegment();
		if (result == false)
		{
			appendText("Invalid Segment!\n");
			return result;
		}

		result = retrain_4_retrain();

		canRetrain = result;
		trained = result;
	} catch (Exception e){
		appendText(e.ToString());
	}
	return true;
 }
 
 public bool retrain(Bitmap bImg, int x, int y, int w, int h){
 	  p.setSegmentX(x,bImg.Width);
	  p.setSegmentY(y, bImg.Height);
 	  p.setSegmentXlength(w,bImg.Width);
	  p.setSegmentYLength(h, bImg.Height);
	  return retrain(bImg);
 }
 
 public ImageSignature getTrainSignature(){
	
	return trainSignature;
 }
 
 /// <summary>
 /// Puts the bitmap into p.imagePacket and computes its signature. It succeeds only when the packet
 /// then holds a normalization array, which the later steps feed to the network.
 /// </summary>
 public bool getImage(Bitmap bImg, int iPrint) {
   p.imagePacket.imageOriginal = bImg;
	trainSignature = p.signatureFilter.getSignature(bImg);

	if (p.imagePacket==null)
	{
		appendText("NeuralNet train: image packet fails!\n");
		return false;
	}
	int[] normalization = p.imagePacket.normalization;

	if (normalization==null)
	{
		appendText("NeuralNet train: normalization Array fails!\n");
		return false;
	}
	return true;
 }
 
 public bool getImage(Bitmap bImg, int x, int y, int w, int h, int iPrint) {
	 getImage(bImg, iPrint);
	return true;
 }
 


 
 /// <summary>
 /// Loads the image, then fails when the bio filter or the neural filter is in TRAINED mode but has
 /// not been trained.
 /// </summary>
 private bool train_2_check(Bitmap bImg) {
if (p.canPrint)
  {
	appendText("2. check\n");
  }

		  setText("Training ... \n");
  
			// TRAIN keeps its default of 0 and is passed as iPrint.
			bool b0 = getImage(bImg, TRAIN);
			if (p.canPrint)
			{
				appendText("Image\n");
			}
			if (b0==false)
			{
				appendText("Get Training Image Fails!\n");
				return false;
			}
			if (p.canPrint)
			{
				appendText("2. BioFilter\n");
			}
			if ((p.bf70.getBioFilterMode()==p.p.TRAINED)&&(p.bf70.isTrained()==false))
			{
				appendText("BioFilter not trained!\n");
				return false;
			}
			if (p.canPrint)
			{
				appendText("3. Neural Filter\n");
			}
			if ((p.nf70.getNeuralFilterMode()==p.p.TRAINED)&&(p.nf70.isTrained()==false))
			{
				appendText("NeuralFilter not trained!\n");
				return false;
			}
	return true;
 }
 private bool retrain_2_check(Bitmap bImg) {

  
			setText("Retraining ... \n");
			bool b0 = getImage(bImg, TRAIN);
			if (p.canPrint)
			{
				appendText("Image\n");
			}
			if (b0==false)
			{
				appendText("Get Training Image Fails!\n");
				return false;
			}
			if (p.canPrint)
			{
				appendText("2. BioFilter\n");
			}
			if ((p.bf70.getBioFilterMode()==p.p.TRAINED)&&(p.bf70.isTrained()==false))
			{
				appendText("BioFilter not trained!\n");
				return false;
			}
			
			if  (p.canPrint)
			{
				appendText("3. Neural Filter\n");
			}
			if ((p.nf70.getNeuralFilterMode()==p.p.TRAINED)&&(p.nf70.isTrained()==false))
			{
				appendText("NeuralFilter not trained!\n");
				return false;
			}
	return true;
 }
/**
  * This method is where the retraining of the neural network takes place.
  * @return	boolean
  */
 private bool retrain_4_retrain() {
	 

if (p.canPrint)
  {
	appendText("4. train \n");
  }
	int normalizationType;
	int wholeImageType = 0;
	int segmentType = 1;
	int autoSegmentType = 3;
	int[] normalization = p.imagePacket.normalization;
	int normalizationW = p.imagePacket.normalizationW;
	int normalizationH = p.imagePacket.normalizationH;

	if (normalization==null)
	{
		appendText("Neural Net train: neural input vector fails! \n");
		return false;
	}

	// The whole-image type applies when no segment is set or when the segment covers the full
	// frame (x00 0, x11 = xw, y00 0, y11 = yh). Any other manual segment gets the segment type,
	// and auto segmentation overrides both.
	if (p.abmnlabmdata.iB_autoSegment==0)
	{
		if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==0)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==0))
		{
			normalizationType = wholeImageType;
		}
		else if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==p.abmnlabmdata.xw)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==p.abmnlabmdata.yh))
		{
			normalizationType = wholeImageType;
		}
		else
		{
			normalizationType = segmentType;
		}
	}
	else
	{
		normalizationType = autoSegmentType;
	}


	// Code 2 retrains on the whole image and its result is not checked; the segment and auto types
	// both use code 4, where a return of 0 marks an empty or failed segment.
	if (normalizationType==wholeImageType)
	{
		p.abmInterface.datagenSeg(2, 1,normalization,normalizationH, normalizationW);
	}
	else if (p.abmInterface.datagenSeg(4,  1,normalization, normalizationH, normalizationW)==0)
	{
		appendText("Neural Net train: training segment fails! \n");
		return false;
	}
	appendText("Training End!\n");
	return true;	
 }
 
 /// <summary>
 /// Validates the segment in frame coordinates, and for auto segmentation computes it first.
 /// </summary>
 private bool train_3_getTrainingSegment() {
if ( p.canPrint)
  {
	appendText("3. train segement \n");
  }

	int normalizationW = p.imagePacket.normalizationW;
	int normalizationH = p.imagePacket.normalizationH;


	if (p.abmnlabmdata.iB_autoSegment!=0)
	{
		if ( p.canPrint)
		{
			appendText("Autosegment\n");
		}

		autoSegmentation();

		int x1,x2,y1,y2;

		x1 = p.abmAutoSeg.getX1();
		x2 = p.abmAutoSeg.getX2();
		y1 = p.abmAutoSeg.getY1();
		y2 = p.abmAutoSeg.getY2();
		// Maps the auto box from normalized pixels onto the frame; for example, xw 400,
		// normalizationW 100, x1 20 and x2 60 give x00 80 and x11 160.
		p.abmnlabmdata.x00 = p.abmnlabmdata.xw *x1/normalizationW;
		p.abmnlabmdata.x11 = p.abmnlabmdata.xw *(x2-x1)/normalizationW;
		p.abmnlabmdata.y00 = p.abmnlabmdata.yh *y1/normalizationH;
		p.abmnlabmdata.y11 = p.abmnlabmdata.yh *(y2-y1)/normalizationH;
	}
if ( p.canPrint)
  {
	appendText("Training segment: "+p.abmnlabmdata.x00+" "+p.abmnlabmdata.y00+" "+p.abmnlabmdata.x11+" "+p.abmnlabmdata.y11+"\n");
  }

	bool b;	
	int oriH;
	int oriW;
	b = false;
	oriW = p.abmnlabmdata.xw;
	oriH = p.abmnlabmdata.yh;
	// All zeros means no segment and passes. Otherwise the box must start at 0 or more, have
	// positive width and height, and end within xw and yh; for example, x00 300 with x11 200 in a
	// 400-wide frame fails.
	if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==0)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==0))
	{
		return true;
	}
	else if ((p.abmnlabmdata.x00>=0)&&(p.abmnlabmdata.x11>0)&&(p.abmnlabmdata.x00+p.abmnlabmdata.x11<=oriW)&&(p.abmnlabmdata.y00>=0)&&(p.abmnlabmdata.y11>0)&&(p.abmnlabmdata.y00+p.abmnlabmdata.y11<=oriH))
	{
		b=true;
	}
	else
	{
		b=false;
	}
	return b;
 }
 
 /// <summary>
 /// The scale is iB_autoSegment times 5, so 2 gives 10. The segmenter then works on the packet's
 /// normalization X and Y arrays and sizes, and train_3_getTrainingSegment reads its box back.
 /// </summary>
 private void autoSegmentation() {
	int scaleSize = 5;

	int normalizationW = p.imagePacket.normalizationW;
	int normalizationH = p.imagePacket.normalizationH;
	int[] normalizationX = p.imagePacket.normalizationX;
	int[] normalizationY = p.imagePacket.normalizationY;
	int normalizationS = p.imagePacket.normalizationS;


	p.abmAutoSeg.setScale(p.abmnlabmdata.iB_autoSegment*scaleSize);
	p.abmAutoSeg.autoSegment(normalizationX, normalizationY, normalizationW, normalizationH, normalizationS);
 }
 /**
  * This method is where the training of the neural network takes place.
  * @return	boolean
  */
 private bool train_4_train() {
	

if (p.canPrint)
  {
	appendText("4. train \n");
  }
	int normalizationType;
	int wholeImageType = 0;
	int segmentType = 1;
	int autoSegmentType = 3;
	int[] normalization = p.imagePacket.normalization;
	int normalizationW = p.imagePacket.normalizationW;
	int normalizationH = p.imagePacket.normalizationH;

	if (normalization==null)
	{
		appendText("Neural Net train: neural input vector fails! \n");
		return false;
	}

	if (p.abmnlabmdata.iB_autoSegment==0)
	{
		if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==0)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==0))
		{
			normalizationType = wholeImageType;
		}
		else if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==p.abmnlabmdata.xw)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==p.abmnlabmdata.yh))
		{
			normalizationType = wholeImageType;
		}
		else
		{
			normalizationType = segmentType;
		}
	}
	else
	{
		normalizationType = autoSegmentType;
	}


	// Code 1 trains on the whole image and its result is not checked; the segment and auto types
	// use code 3, and a return of 0 fails the step.
	if (normalizationType==wholeImageType)
	{
		p.abmInterface.datagenSeg(1, 1,normalization,normalizationH, normalizationW);
	}
	else if (p.abmInterface.datagenSeg(3,  1,normalization, normalizationH, normalizationW)==0)
	{
		appendText("Neural Net train: training segment fails! \n");
		return false;
	}
	appendText("Training End!\n");
	return true;	
 }
 



 /// <summary>
 /// Settles the segment and trains in one call, using codes 1 and 3 as train_4_train does but
 /// without its null check on normalization.
 /// </summary>
 private bool trainNeuralNetSeg() {
	int[] normalization = p.imagePacket.normalization;
	int normalizationW = p.imagePacket.normalizationW;
	int normalizationH = p.imagePacket.normalizationH;

	bool result;
	result = train_3_getTrainingSegment();
	if (result==false)
	{
		appendText("Training segment specification invalid!\n");

		return result;
	}
	int normalizationType;
	int wholeImageType = 0;
	int segmentType = 1;
	int autoSegmentType = 3;
	if (p.abmnlabmdata.iB_autoSegment==0)
	{
		if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==0)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==0))
		{
			normalizationType = wholeImageType;
		}
		else if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==p.abmnlabmdata.xw)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==p.abmnlabmdata.yh))
		{
			normalizationType = wholeImageType;
		}
		else
		{
			normalizationType = segmentType;
		}
	}
	else
	{
		normalizationType = autoSegmentType;
	}

	
	if (normalizationType==wholeImageType)
	{
		p.abmInterface.datagenSeg(1, 1,normalization,normalizationH, normalizationW);
	}
	else if (p.abmInterface.datagenSeg(3,  1,normalization, normalizationH, normalizationW)==0)
	{
		appendText("Neural Net train: training segment fails! \n");
		return false;
	}
	appendText("Training End!\n");
	return true;
 }
 
 
 /// <summary>
 /// Retrain counterpart using codes 2 and 4; an invalid segment returns false without printing a
 /// message.
 /// </summary>
 private bool retrainNeuralNet() {
	int[] normalization = p.imagePacket.normalization;
	int normalizationW = p.imagePacket.normalizationW;
	int normalizationH = p.imagePacket.normalizationH;
	
	bool result;
	result = train_3_getTrainingSegment();
	if (result==false)
	{
		return result;
	}
	int normalizationType;
	int wholeImageType = 0;
	int segmentType = 1;
	int autoSegmentType = 3;
	if (p.abmnlabmdata.iB_autoSegment==0)
	{
		if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==0)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==0))
		{
			normalizationType = wholeImageType;
		}
		else if ((p.abmnlabmdata.x00==0)&&(p.abmnlabmdata.x11==p.abmnlabmdata.xw)&&(p.abmnlabmdata.y00==0)&&(p.abmnlabmdata.y11==p.abmnlabmdata.yh))
		{
			normalizationType = wholeImageType;
		}
		else
		{
			normalizationType = segmentType;
		}
	}
	else
	{
		normalizationType = autoSegmentType;
	}
	
	if (normalizationType==wholeImageType)
	{
		p.abmInterface.datagenSeg(2, 1,normalization,normalizationH, normalizationW);
	}
	else if (p.abmInterface.datagenSeg(4,  1,normalization, normalizationH, normalizationW)==0)
	{
		appendText("Neural Net train: training segment fails! \n");
		return false;
	}
	appendText("Retraining End!\n");
	return true;
 }

 private void setText(String s) {
   p.f.setText(s);
  }

 private void appendText(String s) {
   p.f.appendText(s);
  }
}
}
