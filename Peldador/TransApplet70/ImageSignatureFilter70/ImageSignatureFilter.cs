/*
 * Public front for signature production. The constructor keeps the shared display, image packet,
 * preprocessing, processing and reduction objects, then builds a message window and an internal
 * layer that reads those objects back through these fields. The bitmap and path-list methods
 * reject null input with "No data available!" and return a status -1 signature or false; every
 * call that gets past that check goes to the layer. A companion file helper writes a library as a
 * two-line count header followed by the collected signature text. It also opens, reads and closes
 * files, and it reports failures to the message window instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ReductionFilter70;

using System.Text;

using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.ImageSignatureFilter70
{	
	/// <summary>
	/// ImageSignatureFilter To produce signature
	/// </summary>
	public class ImageSignatureFilter : I_SignatureGenerator
	{
        /// <summary>
        /// The layer's constructor reads these fields through its owner, so they must be assigned
        /// before the layer is created, as the constructor does.
        /// </summary>
        internal RichTextBox display;
        internal ImagePacket70.ImagePacket70 imgpk;
        internal ImagePreProcessing70.ImagePreProcessing70 imgpp;
        internal ImageProcessing70.ImageProcessing70 ip70;
        internal ReductionFilter70.ReductionFilter70 rd70;

		private ImageSignatureFilterLayer imgSigLayer ;
			
		//msgWindow 		
		internal MessageWindow msg;

        public ImageSignatureFilter(RichTextBox display1, ImagePacket70.ImagePacket70 imgpk1, ImagePreProcessing70.ImagePreProcessing70 imgpp1, ImageProcessing70.ImageProcessing70 ip70_1, ReductionFilter70.ReductionFilter70 rd70_1)
		{
			display = display1;
            imgpk = imgpk1;
            imgpp = imgpp1;
            ip70 = ip70_1;
            rd70 = rd70_1;

			
			// The window must exist before the layer is built, because the layer's file helper
			// takes owner.msg at construction.
			msg = new MessageWindow(display);
			imgSigLayer = new ImageSignatureFilterLayer(this);	
		}//end constructor

        public void setIsWindowsVersion(bool isW)
        {
             
            // The Windows and console flags live in two places, the message window and the layer's
            // generator, and each setter pushes the same value to both.
            if(msg==null){return;}
             msg.IsWindowsVersion = isW;
             if(imgSigLayer == null){return;}
             imgSigLayer.sigGen.setIsWindowsVersion(isW);
        }

        public bool getIsWindowsVersion()
        {
            // Returns false when there is no message window, the same as an explicit false
            // setting.
            if(msg==null){return false;}
            return  msg.IsWindowsVersion;
        }

        public void setPrintConsoleMessage(bool b)
        {
            if(msg==null){return;}
             msg.PrintConsoleMessage = b;
             if (imgSigLayer == null) { return; }
            imgSigLayer.sigGen.setPrintConsoleMessage(b);
        }

        public bool getPrintConsoleMessage()
        {
            if (msg == null) { return false ; }
            return msg.PrintConsoleMessage;
        }


        //sf
        public bool setSignatureFilter(int x)
        {
            // No range check happens here; the generator decides whether the number is accepted,
            // and its answer is passed back.
            return imgSigLayer.setSignatureFilter(x);
        }

        public int getSignatureFilter()
        {
            return imgSigLayer.getSignatureFilter();
        }


		//from file
        public ImageSignature70.ImageSignature getSignature(String localPath, String ID)
        {
            // The file overloads do no null check of their own; the layer catches exceptions,
            // reports them and returns the signature it has so far.
            return imgSigLayer.getSignature(localPath, ID);
        }

        public ImageSignature70.ImageSignature getSignature(String imagePath)
        {
            return imgSigLayer.getSignature(imagePath);
        }


		//from bitmap
        public ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b,String ID)
        {
            if(b==null){msg.setText("No data available!\n");
            // Failure is signalled by a fresh signature with status -1, the same value the layer
            // uses when an image cannot be loaded or cropped.
            ImageSignature70.ImageSignature sig ;sig = new ImageSignature70.ImageSignature();
                sig.setStatus(-1);return sig;				
            }
            return imgSigLayer.getSignature(b, ID);
        }
		
		//from file
        public ImageSignature70.ImageSignature getSignature(String imagePath, String ID, int x, int y, int w, int h)
        {
            return imgSigLayer.getSignature(imagePath, ID, x, y, w, h);
        }
			
		
		//from bitmap
        public ImageSignature70.ImageSignature getSignature(Bitmap bImg, String path, String name, String ID, int x, int y, int w, int h)
        {
            if (bImg == null) { msg.setText("No data available!\n");
            ImageSignature70.ImageSignature sig = new ImageSignature70.ImageSignature();
                sig.setStatus(-1); return sig;
            }
            return imgSigLayer.getSignature(bImg,path,name, ID, x, y, w, h);
            
        }
					
		//from bitmap
        public ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b)
        {
            if(b==null){msg.setText("No data available!\n");
            ImageSignature70.ImageSignature sig ;sig = new ImageSignature70.ImageSignature();
                sig.setStatus(-1);return sig;				
            }
            return imgSigLayer.getSignature(b);
        }

		///////////////////////////////////////////
		public bool getLibrary(String[] imageAbsolutePath,String fileName)
		{
			// A null list is refused before the layer is reached; no output file is written in
			// that case.
			if(imageAbsolutePath == null){msg.setText("No data available!\n");return false;}
			return imgSigLayer.getLibrary(imageAbsolutePath, fileName);                   	                	                	
		}//end method

		public bool getLibrary(String[] imageAbsolutePath,String[] IDs,String fileName)
		{
			if(imageAbsolutePath == null){msg.setText("No data available!\n");return false;}
            return imgSigLayer.getLibrary(imageAbsolutePath, IDs, fileName); 		
		}//end method

		public bool getSegmentLibrary(String[] imageAbsolutePath,String[] IDs,String[] xs,String[] ys,String[] ws,String[] hs,String fileName)
		{
			if(imageAbsolutePath == null){msg.setText("No data available!\n");return false;}
			return imgSigLayer.getSegmentLibrary(imageAbsolutePath, IDs,xs,ys,ws,hs, fileName);    			
		}

        public bool getSegmentLibrary(String[] imageAbsolutePath, String[] IDs, int[] xs, int[] ys, int[] ws, int[] hs, String fileName)
        {
            if (imageAbsolutePath == null) { msg.setText("No data available!\n"); return false; }
            return imgSigLayer.getSegmentLibrary(imageAbsolutePath, IDs, xs, ys, ws, hs, fileName);            
        }
		

        //add 1018 output SF name
        public String[] getSignatureFilterNames()
        {
            // Names come straight from the layer's generator, so they match the numbering that
            // setSignatureFilter passes to that same generator.
            return  imgSigLayer.sigGen.getSignatureFilterNames();
        }

	}//end layer
	

	/// <summary>
	/// File helper owned by the layer and sharing the owner's message window. Each method catches
	/// its own exception, writes a message there and returns false instead of throwing.
	/// </summary>
	internal class abmBioLayerBioFile
	{
		//arrange 20170102
        public StringBuilder sb;
        internal MessageWindow msg;

        public abmBioLayerBioFile(MessageWindow msg1)
        {
            msg = msg1;
        }

		//write the packet produced to the image signature,        
        public bool save(String s, int i1, int i2, StringBuilder sb)
        {
        	try {
            	// Opening with append set to false overwrites any existing file at that path.
            	using (System.IO.StreamWriter writer = new System.IO.StreamWriter(s, false)) {
            
            	// Header lines end in CR LF, which matches the '\r' '\n' the layer appends after
            	// each signature line.
            	char cr = (char) 0x0D;
            	// The header is two lines: the record count, then i2 + 2; with a filter size of 10
            	// the layer passes 15 and 17 is written.
            	String tag = "" + i1 + cr + '\n' + (i2 + 2) + cr + '\n';
            
            	writer.Write(tag+sb.ToString());
            	}
        	}catch (Exception){ appendText("Cannot write to file: " + s + "\n");return false;}
			return true;
        }

		//general method to write a text file
        public bool save(String sFile, String sOutput)
        {
        	try
			{
            	using (System.IO.StreamWriter writer = new System.IO.StreamWriter(sFile, false)) {
            	writer.Write(sOutput);            
            	}
        	}
        	catch (Exception){ appendText("Cannot write to file: " + sFile + "\n");return false;}
			return true;
        }

		//General method
        public bool openFile(String s)
        {
        	try {
				// The path is handed to the shell, so the file opens with whatever program the
				// system links to it.
				System.Diagnostics.Process.Start(s);
			}catch (Exception){appendText("Open file fails!\n ");return false;}
			return true;                   
        }//end method
        
        
        //Genearl method
        public bool setup(ref System.IO.StreamReader input,String sFileName)
        {
        	// On success the caller's reader is replaced through ref; on failure it is left as
        	// passed and false is returned, so callers must check the result before reading.
        	try {
            	System.IO.FileInfo fileInfo = new System.IO.FileInfo(sFileName);
            	input = fileInfo.OpenText();
        	}
			catch (Exception){appendText("Cannot Open File: " + sFileName + "\n");return false;}
			return true;
        }
              
     
        //General method
        public bool cleanup(System.IO.StreamReader input)
        {
        	try {
            	// A null reader throws here, and this is reported as "File not closed properly".
            	input.Close();
        	}
        	catch (Exception) {appendText("File not closed properly\n"); return false;}
			return true;
        }//end method

        internal void appendText(String s)
        {
            msg.appendText(s);
        }

        internal void setText(String s)
        {
            msg.setText(s);
        }
		
	}//end class

}//end parent
