/*
 * Declares the contract for producing image signatures. A caller can pick a filter by number and
 * read the filter names, build one signature from a file or a bitmap, and optionally limit it to
 * an x, y, w, h region with an ID. It can also write a library file from a list of image paths.
 * The library overloads differ in whether IDs and region values are given, and whether the regions
 * arrive as strings or ints.
 */
using System;

using Peldador.TransApplet70.ImageSignature70;
namespace Peldador.TransApplet70.ImageSignatureFilter70
{
	/// <summary>
	/// I_SignatureGenerator
	/// </summary>
	public interface I_SignatureGenerator
	{
		bool setSignatureFilter(int x);
        int getSignatureFilter();
        String[] getSignatureFilterNames();//add 1018

		//from file
        ImageSignature70.ImageSignature getSignature(String imagePath, String ID);
        ImageSignature70.ImageSignature getSignature(String imagePath);
		
		//from bitmap
        ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b, String ID);
        ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b);

		//from file
        ImageSignature70.ImageSignature getSignature(String imagePath, String ID, int x, int y, int w, int h);
			
		//from bitmap - path - name - id
        ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap bImg, String path, String name, String ID, int x, int y, int w, int h);

		///////////////////////////////////////////
		bool getLibrary(String[] imageAbsolutePath,String fileName);
					

		/// <summary>
		/// IDs are parallel to the path list, with one entry per image at the same index.
		/// </summary>
		bool getLibrary(String[] imageAbsolutePath,String[] IDs,String fileName);
			    
		
		/// <summary>
		/// The string region values are parsed per image; the implementation turns any value that
		/// cannot be parsed into 0.
		/// </summary>
		bool getSegmentLibrary(String[] imageAbsolutePath,String[] IDs,String[] xs,String[] ys,String[] ws,String[] hs,String fileName);
		
        bool getSegmentLibrary(String[] imageAbsolutePath, String[] IDs, int[] xs, int[] ys, int[] ws, int[] hs, String fileName);
		
	}//end I_SignatureGenerator
}
