using System;
using System.Drawing;
using System.Text;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.NeuralNet70
{
	/// <summary>
	/// The layer behind NeuralNet70: training goes to abmNeuralLayerTrain, matching to
	/// abmNeuralLayerSearch, and each setting to the engine through the helper and into
	/// abmnlabmdata.
	/// </summary>
	class NeuralNetLayer : NeuralNetLayerData
	{
		internal NeuralNet70 p;
		internal String[] NeuralNetNames = { "Cartesian", "Log-Polar", "ACT", "ACT Flip", "Log-Polar ACT", "Log-Polar ACT Flip" };
		internal int NeuralNetDefaultIndex = 0;

		/// <summary>
		/// p is set before the trainer is built, because the trainer reads p.p.display.
		/// </summary>
		public NeuralNetLayer(NeuralNet70 owner1, ImagePacket70.ImagePacket70 imagePacket1, ReductionFilter70.ReductionFilter70 reductionFilter1,
			ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, BioFilter70.BioFilter bf701, NeuralFilter70.NeuralFilter nf701)
			: base(owner1, imagePacket1, reductionFilter1, signatureFilter1, bf701, nf701)
		{
			p = owner1;
			abmnlt = new abmNeuralLayerTrain(this);
			abmnls = new abmNeuralLayerSearch(this);
		}

		/// <summary>
		/// The image of a path, or null with a message when it cannot be read.
		/// </summary>
		internal Bitmap loadImage(string sPath)
		{
			try
			{
				return new Bitmap(sPath.Replace('\\', '/'));
			}
			catch
			{
				appendText("Invalid input image paths!\n");
				return null;
			}
		}

		/// <summary>
		/// The trainer reports true even when training fails inside; the layer reports whether the
		/// net is trained.
		/// </summary>
		internal bool train(Bitmap img) { return abmnlt.train(img) && abmnlt.isTrained(); }
		internal bool train(string sPath)
		{
			Bitmap img = loadImage(sPath);
			return img != null && train(img);
		}
		internal bool train(Bitmap img, int x, int y, int w, int h) { return abmnlt.train(img, x, y, w, h) && abmnlt.isTrained(); }
		internal bool train(string sPath, int x, int y, int w, int h)
		{
			Bitmap img = loadImage(sPath);
			return img != null && train(img, x, y, w, h);
		}
		internal bool retrain(Bitmap img) { return abmnlt.retrain(img) && abmnlt.isTrained(); }
		internal bool retrain(string sPath)
		{
			Bitmap img = loadImage(sPath);
			return img != null && retrain(img);
		}
		internal bool retrain(Bitmap img, int x, int y, int w, int h) { return abmnlt.retrain(img, x, y, w, h) && abmnlt.isTrained(); }
		internal bool retrain(string sPath, int x, int y, int w, int h)
		{
			Bitmap img = loadImage(sPath);
			return img != null && retrain(img, x, y, w, h);
		}

		internal Results_1N.Results_1N findMatch11(Bitmap img1) { return abmnls.findMatch11(img1); }
		internal Results_1N.Results_1N findMatch11(string path1) { return abmnls.findMatch11(path1); }
		internal Results_1N.Results_1N findMatch1N(String[] fileList) { return abmnls.findMatch1N(fileList); }

		/// <summary>
		/// Each image of the list against the whole list. Without a segment each key is trained
		/// whole (segment 0, 0, 0, 0), not on a segment left from earlier training.
		/// </summary>
		internal bool findMatchNN(String[] fileList, String c1File) { return findMatchNM(fileList, fileList, 0, 0, 0, 0, c1File); }
		internal bool findMatchNM(String[] keyList, String[] libraryList, String c1File) { return findMatchNM(keyList, libraryList, 0, 0, 0, 0, c1File); }
		internal bool findMatchNN(String[] fileList, int x, int y, int w, int h, String c1File) { return findMatchNM(fileList, fileList, x, y, w, h, c1File); }

		/// <summary>
		/// Trains on the segment x, y, w, h of each key, searches the library and writes, for each
		/// key trained, its path on a line and then its results. A key that does not train is left
		/// out.
		/// </summary>
		internal bool findMatchNM(String[] keyList, String[] libraryList, int x, int y, int w, int h, String c1File)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < keyList.Length; i++)
			{
				if (train(keyList[i], x, y, w, h) == false)
				{
					continue;
				}
				sb.Append(keyList[i] + "\r\n");
				sb.Append(findMatch1N(libraryList).toStringTextFile());
			}
			return f.saveFile(c1File, sb.ToString());
		}

		internal void setSymmetry(int x) { abmHelperSeg.updateABM(4, x); abmnlabmdata.iB_symmetry = x; }
		internal int getSymmetry() { return abmnlabmdata.iB_symmetry; }
		internal void setRotationType(int x) { abmHelperSeg.updateABM(8, x); abmnlabmdata.iB_rotationType = x; }
		internal int getRotationType() { return abmnlabmdata.iB_rotationType; }
		internal void setTranslationType(int x) { abmHelperSeg.updateABM(6, x); abmnlabmdata.iB_translationType = x; }
		internal int getTranslationType() { return abmnlabmdata.iB_translationType; }
		internal void setScalingType(int x) { abmHelperSeg.updateABM(7, x); abmnlabmdata.iB_scalingType = x; }
		internal int getScalingType() { return abmnlabmdata.iB_scalingType; }
		internal void setSensitivity(int x) { abmHelperSeg.updateABM(10, x); abmnlabmdata.iB_sensitivity = x; }
		internal int getSensitivity() { return abmnlabmdata.iB_sensitivity; }
		internal void setBlurring(int x) { abmHelperSeg.updateABM(9, x); abmnlabmdata.iB_blurring = x; }
		internal int getBlurring() { return abmnlabmdata.iB_blurring; }
		internal void setInternalWeightCut(int x) { abmHelperSeg.updateABM(11, x); abmnlabmdata.iB_internalWeightCut = x; }
		internal int getInternalWeightCut() { return abmnlabmdata.iB_internalWeightCut; }
		internal void setExternalWeightCut(int x) { abmHelperSeg.updateABM(12, x); abmnlabmdata.iB_externalWeightCut = x; }
		internal int getExternalWeightCut() { return abmnlabmdata.iB_externalWeightCut; }
		internal void setSegmentSize(int x) { abmHelperSeg.updateABM(13, x); abmnlabmdata.iB_segmentSize = x; }
		internal int getSegmentSize() { return abmnlabmdata.iB_segmentSize; }
		internal void setImageType(int x) { abmHelperSeg.updateABM(14, x); abmnlabmdata.iB_imageType = x; }
		internal int getImageType() { return abmnlabmdata.iB_imageType; }
		internal void setAutoSegment(int x) { abmHelperSeg.updateABM(15, x); abmnlabmdata.iB_autoSegment = x; }
		internal int getAutoSegment() { return abmnlabmdata.iB_autoSegment; }
		internal void setNeuralNetMode(int x) { abmHelperSeg.updateABM(16, x); abmnlabmdata.iB_neuralNetMode = x; }
		internal int getNeuralNetMode() { return abmnlabmdata.iB_neuralNetMode; }

		/// <summary>
		/// The segment setters keep the image size and clamp against it: a start is at most the
		/// image size and a length at most what is left of the image after the start, so a segment
		/// past the right or bottom edge is cut there and one wholly past it gets length 0.
		/// </summary>
		internal void setSegmentX(int x, int imgW) { abmnlabmdata.xw = imgW; abmnlabmdata.x00 = Math.Min(x, imgW); }
		internal int getSegmentX() { return abmnlabmdata.x00; }
		internal void setSegmentY(int y, int imgH) { abmnlabmdata.yh = imgH; abmnlabmdata.y00 = Math.Min(y, imgH); }
		internal int getSegmentY() { return abmnlabmdata.y00; }
		internal void setSegmentXlength(int w, int imgW) { abmnlabmdata.xw = imgW; abmnlabmdata.x11 = Math.Min(w, imgW - abmnlabmdata.x00); }
		internal int getSegmentXlength() { return abmnlabmdata.x11; }
		internal void setSegmentYLength(int h, int imgH) { abmnlabmdata.yh = imgH; abmnlabmdata.y11 = Math.Min(h, imgH - abmnlabmdata.y00); }
		internal int getSegmentYLength() { return abmnlabmdata.y11; }
	}
}
