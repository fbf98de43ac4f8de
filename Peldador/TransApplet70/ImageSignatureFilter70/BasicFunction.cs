/*
 * Small path helpers that the signature layer uses to split an image path into directory, file
 * name and an ID, plus an empty base class for that layer.
 */
using System;
using Peldador.TransApplet70.ImageSignature70;
namespace Peldador.TransApplet70.ImageSignatureFilter70
{
	public class ImageSignatureFilterLayerLow
	{
		
		
		
		public ImageSignatureFilterLayerLow()
		{
		}
	}//end layer

    public class BasicFunction
    {
        public BasicFunction()
        {
        }

        internal String getIDFromFileName(String fn)
        {
            // Only the last dot counts, and index > 0 keeps a name that starts with a dot whole:
            // "cat.v2.jpg" gives "cat.v2", ".jpg" stays ".jpg".
            int index = fn.LastIndexOf('.');
            String id;
            if(index>0) {id = fn.Substring(0, index);} 
            else {id = fn;}

            return id;
        }
		
		internal String getDirectory(String s)
		{
			// A path to a missing file yields an empty string instead of throwing, so the layer's
			// path and ID come out empty.
			if(!System.IO.File.Exists(s)){return "";}
		    System.IO.FileInfo fi = new System.IO.FileInfo(s);	
		    return fi.DirectoryName+"\\";		    
		}

		internal String getFileName(String s)
		{
			if(!System.IO.File.Exists(s)){return "";}
		    System.IO.FileInfo fi = new System.IO.FileInfo(s);	
		    return fi.Name;		    
		}
	

    }
}
