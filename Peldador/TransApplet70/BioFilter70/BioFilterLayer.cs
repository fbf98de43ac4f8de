/*
 * Wires an image library, a matching engine, a training object and a helper around one shared
 * RichTextBox, and exposes them through the public BioFilter class. BioFilterLayerData builds the
 * collaborators and attaches the library and training object to the engine. BioFilterLayer turns
 * file paths into bitmaps and bitmaps into signatures, then calls the engine. Most of its matching
 * methods catch exceptions, log them, and return an empty Results_1N or false. BioFilter forwards
 * settings to the training object or engine, and sends all text output through its MessageWindow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet70.BioFilter70
{
	using Peldador.TransApplet70.Helper70;
	using Peldador.TransApplet70.MatchingEngineBF70;
	using Peldador.TransApplet70.MatchingEngineTrainingBF70;
	using Peldador.TransApplet70.ImageSignature70;
	using Peldador.TransApplet70.ImageLibrary70;
	using Peldador.TransApplet70.Results_1N;
	using Peldador.TransApplet70.ColorClassification70;
   
   
   
   
	/// <summary>
	/// Holds the collaborators that every layer method shares, plus the two display flags. The
	/// constructor reads owner.display, so the owner must have set display before building this
	/// object.
	/// </summary>
	class BioFilterLayerData
	{
		
		/// <summary>
		/// Filled by findMatch1N from a1File on each call; the engine reads it through the
		/// reference passed to setLibrary.
		/// </summary>
		internal ImageLibrary imgLib;
		internal MatchingEngineBF me = null;
		internal MatchingEngineTrainingBF70 bfTraining = null;
		internal Helper70 basic;
		internal BioFilter owner;
		
		
		
		/// <summary>
		/// Both flags start at 1 and only ever hold 0 or 1, because their setters clamp any other
		/// input.
		/// </summary>
		public int iShowFile = 1;
		public int iShowScore = 1;

		
		public BioFilterLayerData(BioFilter owner1)
		{
			owner = owner1;
			
			imgLib = new ImageLibrary(owner.display);
			me = new MatchingEngineBF(owner.display);
			bfTraining = new MatchingEngineTrainingBF70(owner.display);
			basic = new Helper70(owner.display);
			
			me.setLibrary(imgLib);
			me.setBFTraining(bfTraining);
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Input other than 0 or 1 falls back to 1. For example, 5 stores 1 and logs "show output
		/// file". Each call logs the resulting state.
		/// </summary>
		public void setBioFilterShowFile(int x)
		{
			if ((x == 0) || (x == 1))
			{
				iShowFile = x;
			}
			else
			{
				iShowFile = 1;
			}
			if (iShowFile == 1)
			{
				owner.appendText("BioFilter:  show output file!\n");
			}
			else
			{
				owner.appendText("BioFilter: do not show output file!\n");
			}
		}
		
		public int getBioFilterShowFile()
		{
			return iShowFile;
		}
		
		/// <summary>
		/// Here invalid input falls back to 0, unlike the show-file setter. For example, -1 stores
		/// 0 and logs "do not show score".
		/// </summary>
		public void setBioFilterShowScore(int x)
		{
			if ((x == 0) || (x == 1))
			{
				iShowScore = x;
			}
			else
			{
				iShowScore = 0;
			}
			if (iShowScore == 1)
			{
				owner.appendText("BioFilter:  show score!\n");
			}
			else
			{
				owner.appendText("BioFilter: do not show score!\n");
			}
		}
		
		public int getBioFilterShowScore()
		{
			return iShowScore;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Adds nothing of its own; it only passes the owner on to the data layer's constructor.
	/// </summary>
	class BioFilterLayerLow:BioFilterLayerData
	{
		public BioFilterLayerLow(BioFilter owner1):base(owner1)
		{
		}
	}
	
	
	
	
	
	
	class BioFilterLayer:BioFilterLayerLow
	{
		public BioFilterLayer(BioFilter owner1):base(owner1)
		{
		}
		
		#region find match 1:1
		
		
		
		/// <summary>
		/// Returns true whatever match_txt holds; the text is used only for the trace line.
		/// </summary>
		public bool checkMatch(System.String match_txt)
		{
			if (owner.canPrint)
			{
				setText("checkMatch (string match_txt)");
			}
			return true;
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Reached from BioFilter.test and returns true unconditionally.
		/// </summary>
		public bool test()
		{
			return true;
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// A false result is logged and returned. Exceptions thrown by train are not caught here
		/// and reach the caller.
		/// </summary>
		public bool training(System.String a1_txt, System.String match_txt)
		{
			if (owner.canPrint)
			{
				setText("training ( string a1_txt, string match_txt)");
			}
			bool ret = bfTraining.train(a1_txt, match_txt);
			
			if (!ret)
			{
				appendText("BioFilter: training fails!");
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the same instance that the constructor handed to me.setBFTraining.
		/// </summary>
		public MatchingEngineTrainingBF70 getBT()
		{
			return bfTraining;
		}
		
		
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Any engine exception is written to the display with its full text, and the caller gets
		/// an empty Results_1N instead of the exception.
		/// </summary>
		public Results_1N findMatch11(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2)
		{
			
			if (owner.canPrint)
			{
				appendText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");
			}
			try
			{
				return me.findMatch11_BF(sig1, sig2);
			}
			catch (System.Exception e)
			{
				appendText("BioFilter Matching Engine (BioFilter70.BioFilterlayer):\n" + e.ToString() + "\n");
				return new Results_1N();
			}
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Null bitmaps, or a signature filter that throws, both yield an empty result. The bitmaps
		/// stay owned by the caller and are not disposed here.
		/// </summary>
		public Results_1N findMatch11(System.Drawing.Bitmap left, System.Drawing.Bitmap right)
		{
			if (owner.canPrint)
			{
				appendText("findMatch11 (Bitmap left, Bitmap right)");
			}
			if (left == null || right == null)
			{
				appendText("Invalid input image paths!\n");
				return new Results_1N();
			}
			ImageSignature70.ImageSignature sig1, sig2;
			try
			{
				sig1 = owner.signatureFilter.getSignature(left);
				sig2 = owner.signatureFilter.getSignature(right);
			}
			catch
			{
				appendText("Invalid input image paths!\n");
				return new Results_1N();
			}
			return findMatch11(sig1, sig2);
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// If the first bitmap loads but the second throws, the catch disposes the first, because
		/// no using block owns it yet.
		/// </summary>
		public Results_1N findMatch11(System.String path1, System.String path2)
		{
			if (owner.canPrint)
			{
				appendText("findMatch11 (string path1, string path2)");
			}
			Bitmap left = null, right = null;
			try
			{
				left = new Bitmap(path1);
				right = new Bitmap(path2);
			}
			catch
			{
				if (left != null) left.Dispose();
				appendText("Invalid input image paths!\n");
				return new Results_1N();
			}
			// Both bitmaps are disposed only after the bitmap overload has finished turning them
			// into signatures and matching.
			using (left)
			using (right)
			{
				return findMatch11(left, right);
			}
		}
		#endregion
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Reloads imgLib from a1File on every call before matching sig against it. A load or match
		/// exception yields an empty result.
		/// </summary>
		public Results_1N findMatch1N(ImageSignature70.ImageSignature sig, System.String a1File, System.String b1File)
		{
			try
			{
				if (owner.canPrint)
				{
					appendLine("findMatch1N (I_SignatureGenerator sig, string a1File, string b1File)");
				}
				imgLib.load(a1File);
				
				
				return me.findMatch_BF(sig);
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return new Results_1N() ;
			}
		}
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Stamps the ID, directory and file name onto the signature before matching. Exceptions
		/// from those setters are not caught here.
		/// </summary>
		private Results_1N findMatch1N(Bitmap keyImage, System.String localDir, System.String localFileName, System.String ID, System.String a1File, System.String b1File)
		{
			if (owner.canPrint)
			{
				appendLine("findMatch1N (Bitmap keyImage, string localDir ,string localFileName ,string ID , string a1File, string b1File)");
			}
			ImageSignature70.ImageSignature sig;
			try
			{
				sig = owner.signatureFilter.getSignature(keyImage);
			}
			catch
			{
				appendText("Invalid input image!\n");
				return new Results_1N();
			}
			sig.setID(ID);
			sig.setImagePath(localDir);
			sig.setImageName(localFileName);
			return findMatch1N(sig, a1File, b1File);
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Splits keyPath with Helper70 into a directory, a file name, and an ID derived from that
		/// file name. The key bitmap is disposed once the match returns.
		/// </summary>
		public Results_1N findMatch1N(System.String keyPath, System.String a1File, System.String b1File)
		{
			if (owner.canPrint)
			{
				appendLine("findMatch1N (string keyPath, string a1File, string b1File)");
			}
			Bitmap keyImage = null;
			try
			{
				keyImage = new Bitmap(keyPath);
			}
			catch
			{
				appendText("Invalid input image paths!\n");
				return new Results_1N();
			}
			string localDir = basic.getDirectory(keyPath);
			string localFileName = basic.getFileName(keyPath);
			string ID = basic.getIDFromFileName(localFileName);
			using (keyImage)
			{
				return findMatch1N(keyImage, localDir, localFileName, ID, a1File, b1File);
			}
		}
		
		
		
		
		
		
		
		/// <summary>
		/// With no source path, the directory, file name and ID are all set to "NA".
		/// </summary>
		public Results_1N findMatch1N(Bitmap keyImage, System.String a1File, System.String b1File)
		{
			if (owner.canPrint)
			{
				appendLine("findMatch1N (Bitmap keyImage, string a1File, string b1File)");
			}
			return findMatch1N(keyImage, "NA", "NA", "NA", a1File, b1File);
		}
		
		
		
		#region findMatchNM functions
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// The only failure signal is an exception, which is logged and turned into false.
		/// Otherwise the method returns true.
		/// </summary>
		public bool findMatchNM(System.String a1File, System.String a2File, System.String b1File)
		{
			try
			{
				if (owner.canPrint)
				{
					appendLine("findMatchNM (string a1File, string a2File, string b1File)");
				}
				me.findMatchNM(a1File, a2File, b1File);
			}
			catch (System.Exception e)
			{
				appendText(e.ToString() + "\n");
				return false;
			}
			
			return true;
		}
		#endregion
		
		#region text methods
		
		
		
		
		
		
		/// <summary>
		/// Each of these text methods goes through the owner to its MessageWindow; appendLine adds
		/// a trailing newline.
		/// </summary>
		internal void  appendText(System.String s)
		{
			owner.appendText(s);
		}
		
		internal void  appendLine(System.String s)
		{
			owner.appendText(s + "\n");
		}
		
		internal void  setText(System.String s)
		{
			owner.setText(s);
		}
		#endregion
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Public entry point. Settings are passed through to the training object or the matching
	/// engine; matching calls go to bfLayer, which handles errors.
	/// </summary>
	public class BioFilter:I_BioFilter
	{
		/// <summary>
		/// Passed to every collaborator built by the layer, so they all write to the same control.
		/// </summary>
		internal RichTextBox display;
		internal MessageWindow msg;
		/// <summary>
		/// The layer reads this field on each call, so assigning a new filter affects later
		/// matches.
		/// </summary>
		public ImageSignatureFilter70.ImageSignatureFilter signatureFilter;
		
		internal BioFilterLayer bfLayer;
		
		
		
		
		
		
		
		/// <summary>
		/// Defaults to false, so the trace messages in this class and the layer appear only after
		/// it is set.
		/// </summary>
		internal bool canPrint;
		/// <summary>
		/// Kept in step with msg by setIsWindowsVersion.
		/// </summary>
		internal bool isWindowsVersion = true;
		
		
		
		
		
		
		
		/// <summary>
		/// display and msg are set before bfLayer is built, because the layer constructor reads
		/// display from this object.
		/// </summary>
		public BioFilter(ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, RichTextBox display1)
		{
			signatureFilter = signatureFilter1;
			display = display1;
			msg = new MessageWindow(display);
			bfLayer = new BioFilterLayer(this);
		}
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Updates both the local flag and the MessageWindow, so they do not diverge.
		/// </summary>
		public void  setIsWindowsVersion(bool b)
		{
			isWindowsVersion = b;
			msg.IsWindowsVersion = b;
		}
		
		
		
		
		
		
		
		
		
		
		
		
		public void  setPrintConsoleMessage(bool b)
		{
			msg.PrintConsoleMessage = b;
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// This getter and setter, and the mode and fault-scale ones below, go straight to the
		/// training object without checking values.
		/// </summary>
		public int getBioFilter()
		{
			return bfLayer.bfTraining.getBioFilter();
		}
		
		
		
		
		
		
		
		
		
		
		public void  setBioFilter(int x)
		{
			bfLayer.bfTraining.setBioFilter(x);
		}
		
		
		public void  setBioFilterMode(int x)
		{
			bfLayer.bfTraining.setBioFilterMode(x);
		}
		
		
		public int getBioFilterMode()
		{
			return bfLayer.bfTraining.getBioFilterMode();
		}
		
		
		
		
		
		
		
		public bool test()
		{
			return bfLayer.test();
		}
		
		
		
		
		
		
		
		public void  setBioFilterFaultScale(int x)
		{
			bfLayer.bfTraining.setBioFilterFaultScale(x);
		}
		
		
		public int getBioFilterFaultScale()
		{
			return bfLayer.bfTraining.getBioFilterFaultScale();
		}
		
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// The public "bio output type" maps to the engine's neural output type setting.
		/// </summary>
		public void  setBioOutputType(int x)
		{
			bfLayer.me.setNeuralOutputType(x);
		}
		
		
		
		
		
		
		
		
		
		public int getBioOutputType()
		{
			return bfLayer.me.getNeuralOutputType();
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Threshold, sensitivity, blurring and relative-score settings are passed to the engine
		/// unchecked; any range rules are the engine's.
		/// </summary>
		public void  setThreshold(int x)
		{
			bfLayer.me.setThreshold(x);
		}
		
		
		
		
		
		
		
		
		
		public int getThreshold()
		{
			return bfLayer.me.getThreshold();
		}
		
		
		
		
		
		
		
		
		
		public void  setSensitivity(int x)
		{
			bfLayer.me.setSensitivity(x);
		}
		
		
		
		
		
		
		
		
		
		
		
		public int getSensitivity()
		{
			return bfLayer.me.getSensitivity();
		}
		
		
		
		
		
		
		
		
		
		
		
		public void  setBlurring(int x)
		{
			bfLayer.me.setBlurring(x);
		}
		
		
		
		
		
		
		
		
		
		
		public int getBlurring()
		{
			return bfLayer.me.getBlurring();
		}
		
		
		
		
		
		
		
		
		public void  setUseRelativeScore(int x)
		{
			bfLayer.me.setUseRelativeScore(x);
		}
		
		
		
		
		
		
		
		
		
		
		
		public int getUseRelativeScore()
		{
			return bfLayer.me.getUseRelativeScore();
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// The show settings live in the layer, which clamps them to 0 or 1.
		/// </summary>
		public void  setBioFilterShowFile(int x)
		{
			bfLayer.setBioFilterShowFile(x);
		}
		
		
		
		
		
		public int getBioFilterShowFile()
		{
			return bfLayer.getBioFilterShowFile();
		}
		
		
		
		
		
		
		
		
		
		public void  setBioFilterShowScore(int x)
		{
			bfLayer.setBioFilterShowScore(x);
		}
		
		
		
		
		
		public int getBioFilterShowScore()
		{
			return bfLayer.getBioFilterShowScore();
		}
		
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// With canPrint set, both this method and the layer call setText with the same trace line.
		/// </summary>
		public bool training(System.String a1_txt, System.String match_txt)
		{
			if (canPrint)
			{
				setText("training ( string a1_txt, string match_txt)");
			}
			return bfLayer.training(a1_txt, match_txt);
		}
		
		public MatchingEngineTrainingBF70 getBT()
		{
			return bfLayer.getBT();
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Reports the training object's state, which setIsTrained can also set directly.
		/// </summary>
		public bool isTrained()
		{
			return bfLayer.bfTraining.isTrained();
		}
		
		
		
		
		
		
		
		
		
		#region find match 1:1
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// The 1:1 trace lines here use setText, while the layer's trace lines append.
		/// </summary>
		public Results_1N findMatch11(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2)
		{
			if (canPrint)
			{
				setText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");
			}
			return bfLayer.findMatch11(sig1, sig2);
		}
		
		
		
		
		
		
		
		
		
		
		public Results_1N findMatch11(System.Drawing.Bitmap left, System.Drawing.Bitmap right)
		{
			if (canPrint)
			{
				setText("findMatch11 (Bitmap left, Bitmap right)");
			}
			return bfLayer.findMatch11(left, right);
		}
		
		
		
		
		
		
		
		
		
		public Results_1N findMatch11(System.String path1, System.String path2)
		{
			if (canPrint)
			{
				setText("findMatch11 (string path1, string path2)");
			}
			return bfLayer.findMatch11(path1, path2);
		}
		#endregion
		/// <summary>
		/// The 1:N overloads add no trace of their own and rely on the layer's appendLine traces.
		/// </summary>
		public Results_1N findMatch1N(ImageSignature70.ImageSignature sig, System.String a1File, System.String b1File)
		{
			return bfLayer.findMatch1N(sig, a1File, b1File);
		}
		
		
		
		
		
		
		
		
		public Results_1N findMatch1N(System.String keyPath, System.String a1File, System.String b1File)
		{
			return bfLayer.findMatch1N(keyPath, a1File, b1File);
		}
		
		public Results_1N findMatch1N(System.Drawing.Bitmap keyImage, System.String a1File, System.String b1File)
		{
			return bfLayer.findMatch1N(keyImage, a1File, b1File);
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Passes a1File as both the first and second set, so the set is matched against itself.
		/// </summary>
		public bool findMatchNN(System.String a1File, System.String b1File)
		{
			return findMatchNM(a1File, a1File, b1File);
		}
		
		
		
		
		
		
		
		
		
		
		#region findMatchNM functions
		
		
		
		
		
		
		
		
		
		
		
		public bool findMatchNM(System.String a1File, System.String a2File, System.String b1File)
		{
			if (canPrint)
			{
				setText("findMatchNM (string a1File, string a2File, string b1File)");
			}
			return bfLayer.findMatchNM(a1File, a2File, b1File);
		}
		#endregion
		
		
		
		
		
		
		
		
		
		#region training parameters setting
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Each training-parameter setter returns the training object's result unchanged.
		/// </summary>
		public bool setParameterM(int M)
		{
			return bfLayer.bfTraining.setParameterM(M);
		}
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		public bool setParameterRadius(int[] bound)
		{
			return bfLayer.bfTraining.setParameterRadius(bound);
		}
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		public bool setParameterRelativeRadius(int[] bound_percent)
		{
			return bfLayer.bfTraining.setParameterRelativeRadius(bound_percent);
		}
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		public bool setParameterType(int[] bound_type)
		{
			return bfLayer.bfTraining.setParameterType(bound_type);
		}
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		public bool setIsTrained(bool trainFlag)
		{
			return bfLayer.bfTraining.setIsTrained(trainFlag);
		}
		#endregion
		
		
		
		#region text methods
		
		
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// All text from this class and the layer ends up here in the MessageWindow.
		/// </summary>
		internal void  appendText(System.String s)
		{
			msg.appendText(s);
		}
		
		internal void  setText(System.String s)
		{
			msg.setText(s);
		}
		#endregion
	}
	
	/// <summary>
	/// Covers only training and matching; the settings accessors exist only on BioFilter.
	/// </summary>
	public interface I_BioFilter
	{
		bool training(System.String a1_txt, System.String match_txt);
		Results_1N findMatch11(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2);
		Results_1N findMatch11(System.String path1, System.String path2);
		Results_1N findMatch11(Bitmap left, Bitmap right);
		Results_1N findMatch1N(ImageSignature70.ImageSignature sig, System.String a1File, System.String b1File);
		Results_1N findMatch1N(System.String keyPath, System.String a1File, System.String b1File);
		Results_1N findMatch1N(Bitmap keyImage, System.String a1File, System.String b1File);
		bool findMatchNN(System.String a1File, System.String b1File);
		bool findMatchNM(System.String a1File, System.String a2File, System.String b1File);
	}
}
