using System;
using System.Drawing;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.NeuralNet70
{
	class NeuralNetLayer : NeuralNetLayerData
	{
		internal NeuralNet70 p;
		internal String[] NeuralNetNames;
		internal int NeuralNetDefaultIndex;

		public NeuralNetLayer(NeuralNet70 a1, ImagePacket70.ImagePacket70 imagePacket1, ReductionFilter70.ReductionFilter70 reductionFilter1,
			ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, BioFilter70.BioFilter bf701, NeuralFilter70.NeuralFilter nf701)
			: base(a1, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701) { throw new NotImplementedException(); }

		internal bool train(Bitmap img) { throw new NotImplementedException(); }
		internal bool train(string sPath) { throw new NotImplementedException(); }
		internal bool train(Bitmap img, int x, int y, int w, int h) { throw new NotImplementedException(); }
		internal bool train(string sPath, int x, int y, int w, int h) { throw new NotImplementedException(); }
		internal bool retrain(Bitmap img) { throw new NotImplementedException(); }
		internal bool retrain(string sPath) { throw new NotImplementedException(); }
		internal bool retrain(Bitmap img, int x, int y, int w, int h) { throw new NotImplementedException(); }
		internal bool retrain(string sPath, int x, int y, int w, int h) { throw new NotImplementedException(); }
		internal Results_1N.Results_1N findMatch11(Bitmap img1) { throw new NotImplementedException(); }
		internal Results_1N.Results_1N findMatch11(string path1) { throw new NotImplementedException(); }
		internal Results_1N.Results_1N findMatch1N(String[] fileList) { throw new NotImplementedException(); }
		internal bool findMatchNN(String[] fileList, String c1File) { throw new NotImplementedException(); }
		internal bool findMatchNM(String[] keyList, String[] libraryList, String c1File) { throw new NotImplementedException(); }
		internal bool findMatchNN(String[] fileList, int x, int y, int w, int h, String c1File) { throw new NotImplementedException(); }
		internal bool findMatchNM(String[] keyList, String[] libraryList, int x, int y, int w, int h, String c1File) { throw new NotImplementedException(); }
		internal void setSymmetry(int x) { throw new NotImplementedException(); }
		internal int getSymmetry() { throw new NotImplementedException(); }
		internal void setRotationType(int x) { throw new NotImplementedException(); }
		internal int getRotationType() { throw new NotImplementedException(); }
		internal void setTranslationType(int x) { throw new NotImplementedException(); }
		internal int getTranslationType() { throw new NotImplementedException(); }
		internal void setScalingType(int x) { throw new NotImplementedException(); }
		internal int getScalingType() { throw new NotImplementedException(); }
		internal void setSensitivity(int x) { throw new NotImplementedException(); }
		internal int getSensitivity() { throw new NotImplementedException(); }
		internal void setBlurring(int x) { throw new NotImplementedException(); }
		internal int getBlurring() { throw new NotImplementedException(); }
		internal void setInternalWeightCut(int x) { throw new NotImplementedException(); }
		internal int getInternalWeightCut() { throw new NotImplementedException(); }
		internal void setExternalWeightCut(int x) { throw new NotImplementedException(); }
		internal int getExternalWeightCut() { throw new NotImplementedException(); }
		internal void setSegmentSize(int x) { throw new NotImplementedException(); }
		internal int getSegmentSize() { throw new NotImplementedException(); }
		internal void setImageType(int x) { throw new NotImplementedException(); }
		internal int getImageType() { throw new NotImplementedException(); }
		internal void setAutoSegment(int x) { throw new NotImplementedException(); }
		internal int getAutoSegment() { throw new NotImplementedException(); }
		internal void setNeuralNetMode(int x) { throw new NotImplementedException(); }
		internal int getNeuralNetMode() { throw new NotImplementedException(); }
		internal void setSegmentX(int x, int imgW) { throw new NotImplementedException(); }
		internal int getSegmentX() { throw new NotImplementedException(); }
		internal void setSegmentY(int y, int imgH) { throw new NotImplementedException(); }
		internal int getSegmentY() { throw new NotImplementedException(); }
		internal void setSegmentXlength(int w, int imgW) { throw new NotImplementedException(); }
		internal int getSegmentXlength() { throw new NotImplementedException(); }
		internal void setSegmentYLength(int h, int imgH) { throw new NotImplementedException(); }
		internal int getSegmentYLength() { throw new NotImplementedException(); }
	}
}
