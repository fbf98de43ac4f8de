/*
 * Does the work behind the public filter. A file request loads the image through preprocessing
 * into the owner's shared image packet, the generator turns the bitmap into a signature, and the
 * result is labelled with ID, name, path and region. Every library overload funnels into the
 * int-region form. That form resets a string buffer, computes a signature per image and appends
 * those with status above zero, then writes the buffer under a count header. The last signature,
 * the cropped bitmap and the packet's image are overwritten on each call, so calls share state.
 */
using System;
using System.Text;
using System.Drawing;

using Peldador.TransApplet70.SignatureGenerator70;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ReductionFilter70;

using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.ImageSignatureFilter70
{
	internal class ImageSignatureFilterLayer : ImageSignatureFilterLayerLow
	{	
        private ImageSignatureFilter owner;
		/// <summary>
		/// Internal so the owner can reach the generator directly for flags and filter names.
		/// </summary>
		internal SignatureGenerator sigGen;

        private BasicFunction basic = new BasicFunction(); 

		/// <summary>
		/// Filled only by saveSignature_1_N_Segmented after init; save writes it, so a library
		/// build must run the loop before saving.
		/// </summary>
		private StringBuilder sb ;
		private int localListLength;
		private int localListSaved;
		/// <summary>
		/// When true, the region list, progress notes and the collected text are echoed to the
		/// message window.
		/// </summary>
		private bool canPrint;
		protected bool paging = true;
		
		internal abmBioLayerBioFile abmbilFile;
		

		//for calculation
		private Bitmap bTemp;
		private ImageSignature70.ImageSignature sig;

		public ImageSignatureFilterLayer(ImageSignatureFilter owner1)
		{
            owner = owner1;
		    sigGen = new SignatureGenerator(owner.display, owner.imgpk, owner.imgpp, owner.ip70, owner.rd70);
            abmbilFile = new abmBioLayerBioFile(owner.msg);
		}//end constructor

        
        //set Filter
        public bool setSignatureFilter(int x)
        {
            return sigGen.setSignatureFilter(x);
        }

        public int getSignatureFilter()
        {
            return sigGen.getSignatureFilter();
        }

		//get signature from 
        public ImageSignature70.ImageSignature getSignature(String localPath, String ID)
        {
            sig = null;
            sig = getSignature(localPath);
            // The given ID replaces the one derived from the file name; on a load failure the
            // status -1 signature still gets this ID.
            sig.setID(ID);

            sig.setImageX("0");
            sig.setImageY("0");
            sig.setImageW("0");
            sig.setImageH("0");
            return sig;
        }


        //get Signature from image file
        public ImageSignature70.ImageSignature getSignature(String localPath)
        {
            sig = null; sig = new ImageSignature70.ImageSignature();

            try
            {
                // The loaded image is stored in the owner's packet, which the other processing
                // objects share.
                owner.imgpk.imageOriginal = owner.imgpp.getPlainImage(localPath);

                if (owner.imgpk.imageOriginal == null)
                {
                    sig.setStatus(-1); return sig;
                }

                String path, fileName,id;
                // For "C:\img\cat.jpg" this gives path "C:\img\", name "cat.jpg" and ID "cat"; a
                // missing file gives empty strings for all three.
                path = basic.getDirectory(localPath);
                fileName = basic.getFileName(localPath);
                id = basic.getIDFromFileName(fileName);

                sig = getSignature(owner.imgpk.imageOriginal);

                sig.setID(id);
                sig.setImageName(fileName);
                sig.setImagePath(path);
                sig.setImageX("0"); sig.setImageY("0"); sig.setImageW("0"); sig.setImageH("0");
                return sig;
            }
            catch (Exception e)
            {
                // The exception text is reported, and the method returns whatever sig holds at
                // that point, possibly an unlabelled generator result.
                owner.msg.appendText( e+ "\n");
            }//end try catch

            return sig;
        }

		//from bitmap - id
        public ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap bImage, String ID)
        {
            sig = null; sig = getSignature(bImage);
            // A bare bitmap has no file, so "NA" is recorded for both name and path.
            sig.setImageName("NA");sig.setImagePath("NA");sig.setID(ID);

            sig.setImageX("0"); sig.setImageY("0"); sig.setImageW("0"); sig.setImageH("0");
            return sig;
        }


        //from file - x - y - w - h - id
        public ImageSignature70.ImageSignature getSignature(String localPath, String ID, int x, int y, int w, int h)
        {
            sig = null; sig = new ImageSignature70.ImageSignature();

            try
            {
                owner.imgpk.imageOriginal = owner.imgpp.getPlainImage(localPath);

                if (owner.imgpk.imageOriginal == null) { sig.setStatus(-1); return sig; }

                String path, fileName;
                path = basic.getDirectory(localPath);
                fileName = basic.getFileName(localPath);

                // Unlike the whole-file overload, the ID is taken from the caller rather than from
                // the file name, and the region is cropped from the loaded image.
                return getSignature(owner.imgpk.imageOriginal, path, fileName, ID, x, y, w, h);
            }
            catch (Exception e)
            {
                owner.msg.appendText(e + "\n"); 
            }//end try catch

            return sig;
        }//end method

        //from bitmap - x - y - w - h - id - path - name
        public ImageSignature70.ImageSignature getSignature(Bitmap bImg, String path,String name, String ID, int x, int y, int w, int h)
        {
            sig = new ImageSignature70.ImageSignature();

            try
            {
                // Dropping references to the previous images and collecting lets their memory be
                // reclaimed before new bitmaps are allocated.
                bTemp = null; owner.imgpk.imageOriginal = null; System.GC.Collect();
                // A null result means the crop failed, and the signature is returned with status
                // -1.
                bTemp = owner.imgpp.getROIImagePixel(bImg, x, y, w, h);

                if (bTemp == null) { sig.setStatus(-1); return sig; }

                // The crop is converted to 24 bits per pixel before the generator sees it; if the
                // conversion fails, the result is again status -1.
                owner.imgpk.imageOriginal = owner.imgpp.get24BitsImage(bTemp);

                if (owner.imgpk.imageOriginal == null) { sig.setStatus(-1); return sig; }

                sig = getSignature(owner.imgpk.imageOriginal);

                sig.setImageName(name);sig.setImagePath(path);sig.setID(ID);

                // The region is stored as text exactly as given, so a library built with
                // getLibrary records 0, 0, 0, 0.
                sig.setImageX(""+x);sig.setImageY(""+y);sig.setImageW(""+w);sig.setImageH(""+h);

                return sig;
            }
            catch (Exception e)
            {
                owner.msg.appendText(e + "\n"); 
            }
            return sig;
        } 

        //from bitmap
        public ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b)
        {
            // The status and signature content come entirely from the generator.
            return sigGen.getSignature(b);
        }


        //get library from file name and x y w h ID
        public bool getLibrary(String[] imageAbsolutePath,String fileName)
        {
        
            // Each ID is the file name without its last extension: "dir\dog.png" gives "dog"; a
            // missing file gives an empty ID.
            int len = imageAbsolutePath.Length;
            String[] tempIDs = new String[len];
            for(int i=0;i<len;i++)
            {
                String localPath = imageAbsolutePath[i];
                String fileN,id;
                fileN = basic.getFileName(localPath);
                id = basic.getIDFromFileName(fileN);
                tempIDs[i] = id;
            }

            return getLibrary(imageAbsolutePath, tempIDs, fileName);
        }

		//id list
		public bool getLibrary(String[] imageAbsolutePath,String[] IDs,String fileName)
		{
			// Every image gets the region 0, 0, 0, 0 before being passed to the int-region
			// overload.
			int len = imageAbsolutePath.Length;	
			int[] tempxs = new int[len],tempys = new int[len],tempws = new int[len],temphs = new int[len];
			for(int i=0;i<len;i++)
			{
				int x=0,y=0,w=0,h=0;
		 
				tempxs[i] = x;tempys[i] = y;tempws[i] = w;temphs[i] = h;
			}//end for
			
			return getSegmentLibrary(imageAbsolutePath, IDs, tempxs, tempys, tempws, temphs,fileName);
		}//end method



        // SEGMENTATION  from bitmap 
        public bool getSegmentLibrary(String[] imageAbsolutePath, String[] IDs, String[] xs, String[] ys, String[] ws, String[] hs, String fileName)
        {
            //for x y w h
            int len = imageAbsolutePath.Length;
            int[] tempxs = new int[len], tempys = new int[len], tempws = new int[len], temphs = new int[len];
            for (int i = 0; i < len; i++)
            {
                int x = 0, y = 0, w = 0, h = 0;
                // Any parse failure becomes 0: "12" gives 12, while "abc", null, an overflowing
                // value or an array shorter than the path list all give 0.
                try { x = Int32.Parse(xs[i]);}catch{x=0;}
                try {y = Int32.Parse(ys[i]);} catch{y=0;}
                try {w = Int32.Parse(ws[i]);} catch{w=0;}
                try {h = Int32.Parse(hs[i]);} catch {h=0;}
                tempxs[i] = x; tempys[i] = y; tempws[i] = w; temphs[i] = h;
            }//end for

            return getSegmentLibrary(imageAbsolutePath, IDs, tempxs, tempys, tempws, temphs, fileName);
        }//end method

   
		//save segmented template to fiel    
        public bool save(String s, int i1, int i2)
        {
            //write
            return abmbilFile.save(s, i1, i2+5, sb);       
        }//end method 

		
		//SEGMENTATION   for xyWH library     
        public bool getSegmentLibrary(String[] imageAbsolutePath, String[] IDs, int[] xs, int[] ys, int[] ws, int[] hs, String fileName)
        {
            // Only the null check happens here; a short IDs or region array makes the loop throw.
            if(imageAbsolutePath==null) {return false;}

            //tested
            if (canPrint) print_Segmented(imageAbsolutePath, IDs, xs, ys, ws, hs);

            // The loop returns false only for a null list; images that fail are skipped and do not
            // fail the build.
            bool ok = this.saveSignature_1_N_Segmented(imageAbsolutePath, IDs, xs, ys, ws, hs);
            if(!ok) return false;
           
            
            // The header count is the number of signatures written; failed images leave no line.
            if (!save(fileName, this.localListSaved, sigGen.getSignatureFilterSize())) return false;
            // The message is shown only after the file was written.
            appendText("Save templates to file : " + fileName + "\n");

            return true;
        }

        protected void print_Segmented(String[] AbsPath ,String[] blocksID,int[] blocksX,int[] blocksY,int[] blocksW,int[] blocksH)
        {
            string all = "";
            try
            {
                int max = AbsPath.Length;

                for (int i = 0; i < max; i++)
                {
                    // If the IDs or region arrays are shorter than the path list, indexing throws;
                    // the exception is printed and the partial text is dropped.
                    all = all + i + ". \t" + AbsPath[i] + "\t" + blocksID[i] + "\t" + blocksX[i] + "\t" + blocksY[i] + "\t" + blocksW[i] + "\t" + blocksH[i] + "\n";
                }//end for
            }catch(Exception e){ owner.msg.appendText(e + "\n"); return;}
                owner.msg.appendText(all);
        }//end method

        //scann library        
        public void init()
        {
            // Resetting the buffer and count before each build keeps an earlier library's
            // signatures out of the next file.
            sb = null;
            sb = new StringBuilder();
            localListSaved = 0;
        }//end method

        public void searchPaging(int i)
        {  
            // At i = 9, 19, 29 and so on the window is cleared to "Scanning ...", so it keeps only
            // about ten entries during a long scan.
            if(paging && (i%10==9))
            {
                owner.msg.setText("Scanning ...\n");
            }
        }

        //save segmented signature
        public bool saveSignature_1_N_Segmented(String[] localList, String[] blocksID, int[] blocksX, int[] blocksY, int[] blocksW, int[] blocksH)
        {          
            if (canPrint) owner.msg.appendText("Run throu segment list. \n");
            // A null list is refused before init runs, so the buffer from any previous build is
            // left untouched.
            if (localList == null) { owner.msg.appendText("Please enter a valid image list! \n"); return false;}

            String path = "";

            //clear screen
            owner.msg.setText("");

            init();

            // The path count drives the loop, so every parallel array must have at least this many
            // entries.
            localListLength = localList.Length;
        
            ImageSignature70.ImageSignature mSig;
            for (int i = 0; i < localListLength; i++)
            {
                    searchPaging(i);

                    appendText(""+i + ". ");
                    
                    // Refreshing each pass keeps the window current while the loop holds the
                    // thread.
                    owner.msg.ReFresh();

                    path = localList[i];
                    appendText(path + "\t" + blocksX[i] + "\t" + blocksY[i] + "\t" + blocksW[i] + "\t" + blocksH[i] + "\n");
                    
                    // blocksID and the region arrays are indexed without protection; if they are
                    // shorter than localList, the exception leaves this method.
                    mSig = getSignature(path,blocksID[i], blocksX[i], blocksY[i], blocksW[i], blocksH[i]);

                    // Only signatures with status above zero are kept, so a status -1 image adds
                    // no line and no count.
                    if (mSig.getStatus() > 0)
                    {
                        // Each signature becomes one CR LF-terminated line, and localListSaved
                        // counts these lines for the header.
                        sb.Append(mSig.toString() + '\r' + '\n');
                        localListSaved++;
                    }//end if.
            }//end for each file.

            if (this.canPrint) appendText(sb.ToString());
            return true;
        }

        internal void appendText(String s)
        {
            owner.msg.appendText(s);
        }

        internal void setText(String s)
        {
            owner.msg.setText(s);
        }
        
	}//end layer

}
