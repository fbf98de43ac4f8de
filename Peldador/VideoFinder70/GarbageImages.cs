using System.Drawing;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// store the bitmaps for keys and sources.
	/// </summary>
	public class GarbageImages
	{
		/**
		 * The bMapResult stores a variable image from first source image to final 
		 * source image createde by image scaling from the transApplet object.
		 */   
		internal Bitmap bMapResult = null;
		/**
		 * The key store the selected images from the first image in the 
		 * key library to last image in the key library.
		 */   
		internal Bitmap bMapKey    = null;
		/**
		 * The source store the selected images from the first image in the 
		 * source library to last image in the source directory.
		 */   
		internal Bitmap bMapSource = null;
	}
}
