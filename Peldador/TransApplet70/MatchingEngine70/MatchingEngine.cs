using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// Matching engine: holds the layer (library, scorer, settings, training link) and the object
	/// that runs one-to-one, one-to-many and set-to-set matching.
	/// </summary>
	public class MatchingEngine
	{
		internal RichTextBox display;
		internal MatchingEngineLayer meLayer;
		internal MatchingEngineObject meObject;
		
		/// <summary>
		/// meLayer is built first, because the matching object reads it through this engine.
		/// </summary>
		public MatchingEngine(RichTextBox display1)
		{
			display = display1;
			meLayer = new MatchingEngineLayer(this);
			meObject = new MatchingEngineObject(this);
		}
		
		/// <summary>
		/// Keeps the library by reference; false on null, and the previous library stays.
		/// </summary>
		public bool setLibrary(ImageLibrary70.ImageLibrary lib)
		{
			if (lib == null)
			{
				meLayer.appendText("Matching Engine: no library!\n");
				return false;
			}
			meLayer.imgLib = lib;
			return true;
		}
		
		/// <summary>
		/// Links the training by reference; radii and gap array are read from it at every match.
		/// </summary>
		public void setTraining(MatchingEngineTraining70.MatchingEngineTraining70 t)
		{
			if (t != null) meLayer.training = t;
		}
		
		public int getThreshold()
		{
			return meLayer.threshold;
		}
		
		public void setThreshold(int x)
		{
			meLayer.threshold = x;
		}
		
		public int getUseRelativeScore()
		{
			return meLayer.useRelativeScore;
		}
		
		public void setUseRelativeScore(int x)
		{
			meLayer.useRelativeScore = x;
		}
		
		public int getNeuralOutputType()
		{
			return meLayer.neuralOutputType;
		}
		
		public void setNeuralOutputType(int x)
		{
			meLayer.neuralOutputType = x;
		}
		
		public int getSensitivity()
		{
			return meLayer.sensitivity;
		}
		
		public void setSensitivity(int x)
		{
			meLayer.sensitivity = x;
		}
		
		public int getBlurring()
		{
			return meLayer.blurring;
		}
		
		public void setBlurring(int x)
		{
			meLayer.blurring = x;
		}
	}
}
