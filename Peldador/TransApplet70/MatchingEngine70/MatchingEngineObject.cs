/*
 * Runs signature matching in three modes: one query against the loaded image library (1:N), one
 * signature against another (1:1), and library against library written to files (N:M). Each path
 * turns ImageSignature inputs into templates with getAbmBioLayerBioTemplate and checks the query's
 * format against the other side with testTemplateVsLib. It then screens pairs with compareRecord,
 * scores them with the layer's scorer, and keeps those that reach the engine threshold. The 1:N
 * and 1:1 runs clear the shared out63 result set and fill it through outputRecord, while progress
 * and errors go to the text log. isVersion2007 chooses between the array-based and the list-based
 * library walk. The N:M path must call open before comparing and close afterwards, since close
 * writes the HTML footers and closes all three writers.
 */
using System;
using System.Text;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngineObject : MatchingEngineObjectLow
	{
		//-------------------------------------1:N------------------------------------
	
	    	public MatchingEngineObject(MatchingEngine	abmbiln1)
		:  base ( abmbiln1)
		{
		}
		
		
		
		
		/// <summary>
		/// Chooses the matcher by isVersion2007 and forces a garbage collection after it returns.
		/// Any exception escaping the try is logged and reported as false.
		/// </summary>
		public bool match_1ToN(ImageSignature70.ImageSignature sig)
		{
		    try 
			{
				bool r;
				if(isVersion2007)
					r = neuralFilterMatch_1ToN_2007(sig);
				else
					r = neuralFilterMatch_1ToN(sig);
				
				System.GC.Collect();
				return r;
			}
			catch (Exception e)
			{
				appendText(e.ToString()+"\n");
				return false;
			}			
		}
		
		/// <summary>
		/// Walks the array library from get1 and then the optional second array from get2. Every
		/// template that compareRecord accepts and whose score reaches the threshold is recorded
		/// and logged. Returns false on missing input, on a format mismatch with the first library
		/// entry or on an exception, and true otherwise, even with zero matches.
		/// </summary>
		public bool neuralFilterMatch_1ToN(ImageSignature70.ImageSignature sig)
		{
			int e;
			ImageLibrary70.abmBioLayerBioTemplate t;
			// point holds the last step reached, so the catch block can report where the failure
			// happened.
			int point = 0;
			int count = 0;
			try
			{
				point = 1;
				if(sig == null) { appendText("No Signature! \n"); return false; }	
				
				ImageLibrary70.abmBioLayerBioTemplate incomingTemplate = getAbmBioLayerBioTemplate( sig );	
				point = 2;
				if(incomingTemplate == null) { appendText("Signature convertion fails! \n"); return false; }	
				appendText( "" + incomingTemplate.getDir() + incomingTemplate.getFileName() + "\n");
				
				point = 3;
				if(abmbiln.meLayer.imgLib == null) { appendText("No Image Library! \n"); return false; }
				
				point = 4;
				ImageLibrary70.abmBioLayerBioTemplateArray bioArray = abmbiln.meLayer.imgLib.get1();
				if( bioArray == null ) { appendText("Image Library fails! \n"); return false; }
				if(canPrint) appendText("2. Lib: " + bioArray.getN() + "\n");
				
				point = 5;
				// Only entry 0 is checked for format compatibility. Because out63 is cleared
				// later, a mismatch returns with out63 still holding the previous run's records.
				bool r = testTemplateVsLib( incomingTemplate , bioArray.get(0) );
				if(!r)
				{
					setText("Image Template MisMatch in 1: N Matching:\n");
					appendText("1 Length: " + incomingTemplate.getData().Length + "\n");
					appendText("N Length: " + bioArray.get(0).getData().Length + "\n");
					appendText("Training Length: " + bound_type.Length + "\n");
					return false;				
				}
				
				point = 6;
				// Cleared only after every check has passed, so from here the results describe
				// this run alone.
				out63.clear();
				int totalM = bioArray.getN();
				
				point = 7;
				for( e = 0; e < totalM; e ++)
				{
					t = bioArray.get(e);
					// compareRecord acts as a pre-filter, and only the pairs it accepts are
					// scored.
					bool isComp = compareRecord( incomingTemplate , t );
					if( isComp )
					{
						int matchingScore = abmbiln.meLayer.abmbilnsc.getScore(incomingTemplate , t,bound,abmtga);
						// A score equal to the threshold counts as a match; with a threshold of
						// 60, a score of 60 is kept.
						if(  matchingScore >= abmbiln.getThreshold() )
						{
							count ++;							
							outputRecord( t.getDir() , t.getFileName(), t.getID() , matchingScore,t.getImageX(),t.getImageY(),t.getImageW(),t.getImageH() );
							appendText( t.getID() + " "  + t.getFileName() +"\n" + matchingScore  + "\n");											
						}
					}	
				}	
				
				// The second array is optional, and its matches add to the same count and out63.
				// point is not advanced here, so an error in this block reports position 7.
				ImageLibrary70.abmBioLayerBioTemplateArray2 bioArray2 = abmbiln.meLayer.imgLib.get2();
				if(bioArray2 != null)
				{
					int totalM2 = bioArray2.getNumberOfElement();
					
					for( e = 0; e < totalM2; e ++)
					{
						t = bioArray2.getSignature(e);
						bool isComp = compareRecord( incomingTemplate , t );
						if( isComp )
						{
							int matchingScore = abmbiln.meLayer.abmbilnsc.getScore(incomingTemplate , t,bound,abmtga);
							if(  matchingScore >= abmbiln.getThreshold() )
							{
								count ++;							
								outputRecord( t.getDir() , t.getFileName(), t.getID() , matchingScore,t.getImageX(),t.getImageY(),t.getImageW(),t.getImageH() );
								appendText( t.getID() + " "  + t.getFileName() +"\n" + matchingScore  + "\n");											
							}
						}	
					}	
				}
				
				appendText("Total Number of Matches = " + count +"\n");
				
			}
			catch (Exception e1)
			{
				appendText("Error Position: " + point +"\n" + e1.ToString() + "\n");
				return false;
			}
			return true;				
		}
		





		
		/// <summary>
		/// Runs the same pipeline over a single SignatureList cursor (Reset, CurrentItem,
		/// EndOfList, Advance) and also reports how many signatures were visited.
		/// </summary>
		public bool neuralFilterMatch_1ToN_2007(ImageSignature70.ImageSignature sig)
		{
			int count = 0;
			ImageLibrary70.abmBioLayerBioTemplate t;
			int point = 0;
			try
			{
				point = 1;
				if(sig == null) { appendText("No Signature! \n"); return false; }	
				
				ImageLibrary70.abmBioLayerBioTemplate incomingTemplate = getAbmBioLayerBioTemplate( sig );	
				point = 2;
				if(incomingTemplate == null) { appendText("Signature convertion fails! \n"); return false; }	
				appendText( "" + incomingTemplate.getDir() + incomingTemplate.getFileName() + "\n");
				
				point = 3;
				if(abmbiln.meLayer.imgLib == null) { appendText("No Image Library! \n"); return false; }
				
				point = 4;
				ImageLibrary70.SignatureList bioArray = abmbiln.meLayer.imgLib.getList();
				if( bioArray == null ) { appendText("Image Library fails! \n"); return false; }
				if(canPrint) appendText("2. Lib: " + bioArray.getN() + "\n");
				
				point = 5;
				// The cursor is reset again before the main loop, so the walk starts from the
				// first item whatever the check did.
				bioArray.Reset();
				bool result = testTemplateVsLib( incomingTemplate , bioArray.CurrentItem());
				if(!result)
				{
					setText("Image Template MisMatch in 1: N Matching:\n");
					appendText("1 Length: " + incomingTemplate.getData().Length + "\n");
					appendText("N Length: " + bioArray.getM() + "\n");
					appendText("Training Length: " + bound_type.Length + "\n");
					return false;				
				}
				
				point = 6;				
				out63.clear();
				
				bioArray.Reset();
				int i = 0;
				while( ! bioArray.EndOfList() )
				{ 
					t = bioArray.CurrentItem();
					i ++;
					bool isComp = compareRecord( incomingTemplate , t );
					if( isComp )
					{
						int matchingScore = abmbiln.meLayer.abmbilnsc.getScore(incomingTemplate , t,bound,abmtga);
						if(  matchingScore >= abmbiln.getThreshold() )
						{
							count ++;							
							outputRecord( t.getDir() , t.getFileName(), t.getID() , matchingScore,t.getImageX(),t.getImageY(),t.getImageW(),t.getImageH() );
							appendText( t.getID() + " "  + t.getFileName() +"\n" + matchingScore  + "\n");											
						}
					}	
					// Advance runs on every pass, matched or not; without it the loop would never
					// reach EndOfList.
					bioArray.Advance();
				}	
				
				// i counts every visited signature, not just the matches.
				appendText("Total Number of Matches = " + count + " Total Number of signatures = " + i +"\n");
				
			}
			catch (Exception e1)
			{
				appendText("Error Position: " + point +"\n" + e1.ToString() + "\n");
				return false;
			}
			return true;				
		}
		
//---------------------1:1-------------------------------
		public Results_1N.Results_1N match_1To1(ImageSignature70.ImageSignature sig , ImageSignature70.ImageSignature sig1)
		{
			// The numeric score is dropped, and callers read the record, if any, from out63.
			match_1To1_long( sig , sig1);
			return out63;
		}
		
		/// <summary>
		/// Returns -1 on any failure, the score when it reaches the threshold, and 0 otherwise.
		/// When compareRecord accepts the pair, exactly one record goes to out63, with score 0 if
		/// it was below the threshold. When it rejects the pair, out63 stays empty and 0 is
		/// returned.
		/// </summary>
		internal long match_1To1_long(ImageSignature70.ImageSignature sig , ImageSignature70.ImageSignature sig1)
		{
			out63.clear();
			long matchingScore = 0;
			
			try
			{
			
			if(sig == null) { appendText("No Signature! \n"); return -1; }
			if(sig1 == null) { appendText("No Signature! \n"); return -1; }

			// A status of zero or below makes the call return -1 before any conversion.
			if(sig.getStatus() <= 0) { appendText("Signature! \n"); return -1; }
			if(sig1.getStatus() <= 0) { appendText("No Signature! \n"); return -1; }
			
			
			ImageLibrary70.abmBioLayerBioTemplate t = getAbmBioLayerBioTemplate( sig );	
			if(t == null) { appendText("Signature convertion fails! \n"); return -1; }	
			appendText( "" + t.getDir() + t.getFileName() + "\n");
			
			ImageLibrary70.abmBioLayerBioTemplate t1 = getAbmBioLayerBioTemplate( sig1 );	
			
			bool r = testTemplateVsLib( t , t1 );
			if(!r)
			{
				setText("Image Template MisMatch in 1:1 Matching:\n");
				appendText("First Signature Length: " + t.getData().Length + "\n");
				appendText("Second Signature Length: " + t1.getData().Length + "\n");
				appendText("Training Length: " + bound_type.Length + "\n");
				return -1;				
			}
			
			if( compareRecord( t , t1 ) )
			{
				matchingScore = abmbiln.meLayer.abmbilnsc.getScore(t , t1 , bound, abmtga);
				if( matchingScore >= abmbiln.getThreshold() )
				{
					appendText( t1.getID() + " "  + t1.getFileName() +"\n" + matchingScore  + "\n");
				}
				else 
					matchingScore = 0;
				
				outputRecord( t1.getDir() , t1.getFileName() , t1.getID(), matchingScore , t1.getImageX() , t1.getImageY() , t1.getImageW() , t1.getImageH() );
			}			
			
			}
			catch (Exception e)
			{
				appendText(e.ToString() + "\n");
				return -1;
			}	
			return matchingScore;
				
		}
		
		/// <summary>
		/// Converts both signatures and returns compareRecord_Diagnosis at the given iLevel
		/// directly, with no threshold test and no change to out63. A return of -1 means a missing
		/// signature, a failed conversion or an exception.
		/// </summary>
		public long match_1To1_Diagnosis(ImageSignature70.ImageSignature sig , ImageSignature70.ImageSignature sig1,int iLevel)
		{
			long matchingScore = 0;
			
			try
			{
			
			if(sig == null) { appendText("No Signature! \n"); return -1; }
			if(sig1 == null) { appendText("No Signature! \n"); return -1; }

			
			ImageLibrary70.abmBioLayerBioTemplate t = getAbmBioLayerBioTemplate( sig );	
			if(t == null) { appendText("Signature convertion fails! \n"); return -1; }	
			
					
			ImageLibrary70.abmBioLayerBioTemplate t1 = getAbmBioLayerBioTemplate( sig1 );
			if(t1 == null) { appendText("Signature convertion fails! \n"); return -1; }		
			matchingScore = compareRecord_Diagnosis( t , t1 , iLevel );
			
			}
			catch (Exception e)
			{
				appendText(e.ToString() + "\n");
				return -1;
			}	
			return matchingScore;				
		}
		


		
		
		
		/// <summary>
		/// Appends one value to each of the eight out63 columns for a single match, with the score
		/// written as its decimal string.
		/// </summary>
		private void outputRecord(string matchingDir , string matchingFileName , string matchingID , long matchingScore , string x, string y, string w , string h )
		{
				out63.addImagePath( matchingDir );
				out63.addImageName( matchingFileName );
				out63.addImageID ( matchingID );
				out63.addScore( ""+ matchingScore );			
				out63.addX( "" + x );
				out63.addY( "" + y );
				out63.addW( "" + w); 
				out63.addH( "" + h );			
		}
		
		public Results_1N.Results_1N getOutput() { return out63; }
		
		/// <summary>
		/// Copies the attribute array and image metadata of a signature into a new template sized
		/// to the attribute count. data.Length is read, so getSignatureAttributes must not return
		/// null.
		/// </summary>
		private ImageLibrary70.abmBioLayerBioTemplate getAbmBioLayerBioTemplate(ImageSignature70.ImageSignature sig)
		{
			int [] data = sig.getSignatureAttributes();
			string imagePath = sig.getImagePath();
			string imageName = sig.getImageName();
			string imageID = sig.getID();
			string x  = sig.getImageX();
			string y  = sig.getImageY();
			string w  = sig.getImageW();
			string h  = sig.getImageH();				
			
			ImageLibrary70.abmBioLayerBioTemplate incomingTemplate = new ImageLibrary70.abmBioLayerBioTemplate(data.Length);
			incomingTemplate.set(data);
			incomingTemplate.setDir( imagePath );
			incomingTemplate.setFileName( imageName );
			incomingTemplate.setID( imageID );
			incomingTemplate.setImageX( x );
			incomingTemplate.setImageY( y );
			incomingTemplate.setImageW( w );
			incomingTemplate.setImageH( h );
			
			return incomingTemplate;
		}		
		
//------------N:M Matching-------------------------
		public bool match_NToM(ImageLibrary70.ImageLibrary  a1_lib , ImageLibrary70.ImageLibrary a2_lib , string  fnb)
		{
			setText("Neural Filter Matching:\n Query Set + Target Set...\n");
			
			// A fresh StringBuilder is made for each N:M run.
			sb = new StringBuilder();
			bool r = open( fnb );
			// A failed open still calls close, so writers opened before the failure get closed.
			// The result of that close is ignored.
			if(!r) { r = close();  return false;  }
			if(isVersion2007)
				r = Compare_doubleLoop_2007(a1_lib , a2_lib);
			else
				r = Compare_doubleLoop(a1_lib , a2_lib);
			if(!r) { r = close();  return false; }
			
			appendText( fnb + " generated!\n");
			r = close();
			if(!r) { return false; }
			return true;
		}
		
		/// <summary>
		/// Opens the main output at fnb and two HTML outputs next to it, writing the html and body
		/// opening tags into each. A false return can leave earlier writers open, which is why
		/// match_NToM calls close on failure.
		/// </summary>
		private bool open(string fnb)
		{
			bool isOpen = abmf.open(fnb);
			if(!isOpen) return false;
			
			// The HTML file names replace the last extension, for example out.txt gives out.htm
			// and out.html. A file name with no dot (a dot in a folder name does not count) gets the
			// suffix appended.
			int indexDot = fnb .LastIndexOf(".");
			// With neither a dot nor a separator, both indexes are -1, and -1 <= -1 still selects
			// the full length. For C:\a.b\out, the dot at 4 comes before the backslash at 6, so
			// the name stays whole.
			if(indexDot <= fnb.LastIndexOfAny(new char[] { '/', '\\' })) indexDot = fnb.Length;
			string htmlOutput1 = fnb.Substring(0 , indexDot ) + ".htm";
			bool r1 = abmf1.open( htmlOutput1);
			if(!r1) return false;
			
			abmf1.print("<html>");
    			abmf1.print("<body>");

 			string htmlOutput2 = fnb.Substring(0 , indexDot ) + ".html";
			bool r2 = abmf2.open( htmlOutput2);
			if(!r2) return false;
			
			abmf2.print("<html>");
    			abmf2.print("<body>");
			return true;
		}
		
		/// <summary>
		/// Opens only the main file and writes the HTML header into it only when
		/// getNeuralOutputType returns 1.
		/// </summary>
		private bool open_old(string fnb)
		{
			bool isOpen = abmf.open(fnb);
			if(!isOpen) return false;
			
			if( abmbiln.getNeuralOutputType() == 1 )
			{
    				abmf.print("<html>");
    				abmf.print("<body>");
			}
			return true;		
		}
		
		/// <summary>
		/// Writes the closing tags and closes all three writers before looking at any result, so
		/// one failed close does not skip the others. Returns true only if all three succeed.
		/// </summary>
		private bool close()
		{
			bool isClose = abmf.outputClose();
			
			abmf1.print("</body>");
			abmf1.print("</html>");
			bool isClose1 = abmf1.outputClose();
			
			abmf2.print("</body>");
			abmf2.print("</html>");
			bool isClose2 = abmf2.outputClose();
			
			// Equivalent to isClose && isClose1 && isClose2.
			if(isClose)
    			if(isClose1) return isClose2;
			
    			return false;
		}
		
		/// <summary>
		/// Counterpart of open_old: writes the HTML footer to the main file only for output type 1,
		/// then closes it.
		/// </summary>
		private bool close_old()
		{
			if( abmbiln.getNeuralOutputType() == 1 )
			{
    				abmf.print("</body>");
    				abmf.print("</html>");
    			}
    			
    			return abmf.outputClose();

		}
	}
}
