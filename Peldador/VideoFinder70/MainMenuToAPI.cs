using System;
using System.IO;
using System.Drawing;
using System.Text;
using Peldador.TransApplet70.Batch70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.EntryPoint70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.TransAppletParameters70;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.VideoFinder70
{
	/// <summary>
	/// This class connects with the GUI menus and the SnapFind70 Image Finder Indexing and Searching Application Program 
	/// Interface.
	/// </summary>
	public class MainMenuToAPI
	{
		/**
		 * Text display for the main program.
		 */   
		private Peldador.VideoFinder70.Form1 f;
		/**
		 * The main program to handle all the scripts
		 */      
		internal Peldador.TransApplet70.EntryPoint70.EntryPoint70 script;
		/**
		 * A helper class
		 */      
		internal Peldador.TransApplet70.Helper70.Helper70 h70;
		/**
		 * To handle the print support
		 */      
		private bool canPrint;

		/**
		 * For batch save usage.
		 */
		internal batchSave bSave;
		/**
		 * A string builder to store the neural networks
		 */
		internal StringBuilder sbNN = new StringBuilder();

		/**
		 * Application programming interface constructor.
		 * @param f1
		 */
		public MainMenuToAPI(Form1 f1)
		{
			// If any constructor below throws, the fields after it stay null, and later methods
			// that dereference script or h70 will throw instead of reporting.
			try
			{
				f = f1;
				// The main script entry point.
				script = new Peldador.TransApplet70.EntryPoint70.EntryPoint70(f.richTextBox1);
				h70    = new Peldador.TransApplet70.Helper70.Helper70(f.richTextBox1);
				bSave = new batchSave(f.richTextBox1);
			}
			catch(Exception ex)
			{
				f.setText(ex.ToString() + "\n");
			}
		}

		/**
		 * Open a trans applet object with all parameters defined.
		 * @param i The number in the batch
		 * @return The outcome of the open
		 * @see of BatchObject
		 */       
		public bool batch_Open(int i)
		{
			// The open result is checked twice; only an exception or a false from open reaches the
			// log, and a false returns before the error message is written.
			bool bValue = false;

			if (script.batch == null)
			{
				f.appendText("script.batch == null\n");
				return false;
			}
            try
            {
				bValue =script.batch.open(i); 
				if (!bValue)
				{
					return false;
				}
			}
			catch (Exception e)
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			if ( ! bValue )
			{
				f.appendText("Batch Open Error!\n");
				return false;
			}
			return bValue;
		}

		/**
		 * Load a trans applet object with all parameters defined.
		 * @return The outcome of the load
		 * @see of BatchObject
		 */       
		public bool batch_Load()
		{
			bool bValue;

			try
			{
				// A false from load returns before "Batch Load Error!" is written, so that message
				// is never reached.
				bValue =script.batch.load();  
		
				if (!bValue)
				{
					return false;
				}
			}
			catch (Exception e) 	
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			if ( ! bValue )
			{
				f.appendText("Batch Load Error!\n");
				return false;
			}

			//
			// Retrieve the global parameters
			//
			script.tranAppletPara = script.batch.getParameter();  
			return bValue;
		}

		// =================================  Support methods ============================

		/**
		 * Compute the image singature of an image, and return in an arary of 
		 * imageSignature
		 * @param key the file to be used as key image
		 * @param x the key signautre X coordinate is specified explicitly
		 * @param y the key signautre Y coordinate is specified explicitly
		 * @param w the key signautre width is specified explicitly
		 * @param h the key signautre height is specified explicitly
		 * @return Key image is ready to use.
		 */
		public bool signature_Key_Signature(string key, int x, int y, int w, int h)
		{
			if ( !System.IO.File.Exists(key))
			{
				f.appendText("Please enter a valid Key!" + "\n");
				return false;
			}

			// The signature is stored on script and is the one the matching methods read next; a
			// false return leaves script.imageSignature null.
			script.imageSignature = script.signatureFilter.getSignature(key, "ID", x, y, w, h);

			if (script.imageSignature != null)
			{
				if ( canPrint)
				{
					f.appendText(script.imageSignature.toString() + "\n");
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/**
		 * Compute the image singature of an image, and return in an arary of 
		 * imageSignature
		 * @param key the file to be used as key image
		 * @param x the key signautre X coordinate is specified explicitly
		 * @param y the key signautre Y coordinate is specified explicitly
		 * @param w the key signautre width is specified explicitly
		 * @param h the key signautre height is specified explicitly
		 * @return Key image is ready to use.
		 */
		public bool signature_Key_Signature(Bitmap key, int x, int y, int w, int h)
		{
			if ( key == null)
			{
				f.appendText("Please enter a valid Key!" + "\n");
				return false;
			}

			// The path, name and ID passed here are fixed strings, so every signature built from a
			// bitmap carries the same identity.
			script.imageSignature = script.signatureFilter.getSignature(key, "path", "name", "ID", x, y, w, h);

			if (script.imageSignature != null)
			{
				if ( canPrint)
				{
					f.appendText(script.imageSignature.toString() + "\n");
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/**
		 * Copy a file to a different file.
		 * @param fromFile The source file which will be copied from.
		 * @param toFile   To file.
		 */
		public void signature_CopyFile(string fromFile, string toFile)
		{
			try
			{
				// The third argument overwrites an existing target; any failure is only logged and
				// the caller is not told.
				System.IO.File.Copy(fromFile, toFile, true);
				f.appendText("Copy from: \n" + fromFile + "\nto: \n" + toFile + "!\n");
			}
			catch(Exception e)
			{
				f.appendText(e.ToString() + "\n");
			}
		}

		// ========================= Library functions ============================= 

		/**
		 * Load library from where ever you place it.
		 */
		public bool library_loadLib(string libFile)
		{
			if (script.imageLibrary == null)
			{
				f.appendText("Please click Init... first !\n");
				return false;
			}

			try
			{
				bool bValue=  script.imageLibrary.load(libFile);
				if (bValue)
				{
					f.appendText("Library File loaded!\n");
				}
				else
				{
					// A failed load clears the console with setText, while success appends.
					f.setText("Library File Fail :" + libFile + "!\n");
					return false;
				}

				// When no source paths are set yet, the source list is taken from the loaded
				// signature library so browsing works at once.
				if ( ! f.gui.imageAbsoultePathList.getStatus())
				{
					f.gui.searachSource_FromSignatureLibrary();
					f.gui.Button_First_source(false);
				}
			}
			catch(Exception e)
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}

		/**
		 * Load library from where ever you place it.
		 */
		public bool library_loadLibList(string[] fileList)
		{
			if (script.imageLibrary == null)
			{
				f.appendText("Please click Init... first !\n");
				return false;
			}

			try
			{
				bool bValue=  script.imageLibrary.loadLibraryList(fileList);
				if (bValue)
				{
					f.appendText("Library List loaded!\n");
				}
				else
				{
					f.setText("Library List Fail!\n");
					return false;
				}

				if ( ! f.gui.imageAbsoultePathList.getStatus())
				{
					f.gui.searachSource_FromSignatureLibrary();
					f.gui.Button_First_source(false);
				}
			}
			catch(Exception e)
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}

		/**
		 * Load key library from where ever you place it.
		 */
		public bool library_loadLibKey(string libFile)
		{
			if (f.myLib.keyLib == null)
			{
				f.appendText("Please click Init... first !\n");
				return false;
			}

			try
			{
				bool bValue=  f.myLib.keyLib.load(libFile);
				if (bValue)
				{
					f.appendText("Key Library File loaded!\n");
				}
				else
				{
					f.appendText("Key Library File Fail!\n");
					return false;
				}
			}
			catch(Exception e)
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}

		/**
		 * Load source library from where ever you place it.
		 */
		public bool library_loadLibSource(string libFile)
		{
			if (f.myLib.sourceLib == null)
			{
				f.appendText("Please click Init... first !\n");
				return false;
			}

			try
			{
				bool bValue=  f.myLib.sourceLib.load(libFile);
				if (bValue)
				{
					f.appendText("Source Library File loaded!\n");
				}
				else
				{
					f.appendText("Source Library File Fail!\n");
					return false;
				}
			}
			catch(Exception e)
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}

		/**
		 * Save the source library to disk.
		 * @return true if the library is saved successfully, false if otherwise.
		 */      
		public bool library_backup(string libFile)
		{
			if (script.imageLibrary == null)
			{
				f.appendText("Unable to find a library !\n");
				return false;
			}
			bool bValue= script.imageLibrary.backup(libFile);
			return bValue;
		}

		/**
		 * Submit the key images to the library.
		 * @return true if the key images are added successfully, false if otherwise.
		 */        
		public bool library_add()
		{
			if (script == null)
			{
				f.appendText("Unable to find a transApplet object!\n");
				return false;
			}
			if (script.imageLibrary == null)
			{
				f.appendText("Unable to find a library !\n");
				return false;
			}
			if (f.myLib.myKeyList == null)
			{
				f.appendText("Unable to find key signatures !\n");
				return false;
			}
			int i;
			int j;
			// N_myKeyList gives the count, not myKeyList.Length, so the two must agree or the loop
			// reads past the array.
			j  = f.myLib.N_myKeyList;
			bool bValue = true;
			for (i=0; i < j ; i++)
			{
				script.imageSignature = f.myLib.myKeyList[i];
				if (script.imageSignature == null)
				{
					f.appendText("Image Signature computation fails!");
					return false;
				}
				// A status of zero or below marks a failed signature; the first bad key stops the
				// loop and leaves the earlier keys already added.
				if (script.imageSignature.getStatus() <= 0)
				{
					f.appendText("Image Signature computation fails!");
					return false;
				}
				bValue = script.imageLibrary.addSignature(script.imageSignature); 
				if ( ! bValue)
				{
					f.appendText("Singnature insertion fails!\n");
					return false;
				}
				f.appendText("Singnature " + i + " inserted!\n");
			}
			f.appendText("Library limits:" + script.imageLibrary.getPrimaryLibraryLimit() + "  "
				+ script.imageLibrary.getSecondaryLibraryLimit() + "\n");

			return true;
		}

		/**
		 * Print the source library and display the results in the console window.
		 * @return true if the function succeeds, other false.
		 */        
		public bool library_printLibSource()
		{
			if (script.imageLibrary == null)
			{
				f.appendText("Unable to find a library !\n");
				return false;
			}
			f.setText("");
			bool bValue= script.imageLibrary.print();
			return bValue;
		}

		/**
		 * Print the key library and display the results in the console window.
		 * @return true if the function succeeds, other false.
		 */        
		public bool library_printLibKey()
		{
			if (f.myLib.keyLib == null)
			{
				f.appendText("Unable to find a library !\n");
				return false;
			}
			f.setText("");
			bool bValue= f.myLib.keyLib.print();
			return bValue;
		}

		/**
		 * Query the results from the scripts and place the to the GUI object.
		 * @return true if a match is found. false otherwise.
		 */
		public bool outputResults()
		{
			// Copies the parallel result arrays into the GUI fields; all eight refer to the same
			// match index.
			if ( script.results_1N == null)
			{
				return false;
			}

			f.gui.outputImageID    = script.results_1N.getImageID();
			f.gui.outputImageName  = script.results_1N.getImageName();
			f.gui.outputImageScore = script.results_1N.getScore();
			f.gui.outputImagePath  = script.results_1N.getImagePath();
			f.gui.outputImageX     = script.results_1N.getX();
			f.gui.outputImageY     = script.results_1N.getY();
			f.gui.outputImageW     = script.results_1N.getW();
			f.gui.outputImageH     = script.results_1N.getH();
			return true;
		}

		/**
		 * Create a trans applet output reuslf from the current results into the master copy of all compuatation results..
		 * @param results_Video_1_to_N         The master copy to receive the current computation
		 * @param resultsCurrent The current copy 
		 * @return true if the function succeeds, other false.
		 */         	  	
		private bool addCurrentResults(Results_1N results_Video_1_to_N, Results_1N resultsCurrent)
		{
			if ( results_Video_1_to_N == null)
			{
				f.appendText("Results Object not available!\n");
				return false;
			}
			if ( resultsCurrent == null)
			{
				f.appendText("Computation Results Object not available!\n");
				return false;
			}

			int n;
			n = resultsCurrent.getN();

			string[] filePath   = resultsCurrent.getImagePath();
			if (filePath==null)
			{
				f.appendText("Computation Results not available!\n");
				return false;
			}
			string[] fileName   = resultsCurrent.getImageName();
			string[] fileID     = resultsCurrent.getImageID();
			string[] fileScore  = resultsCurrent.getScore();
			string[] fileX      = resultsCurrent.getX();
			string[] fileY      = resultsCurrent.getY();
			string[] fileW      = resultsCurrent.getW();
			string[] fileH      = resultsCurrent.getH();

			int i;

			// The eight arrays are parallel; each must hold at least n entries or the loop throws.
			for (i=0; i < n ; i++)
			{
				results_Video_1_to_N.addImageID(  fileID[i]   );
				results_Video_1_to_N.addImageName(fileName[i] );
				results_Video_1_to_N.addImagePath(filePath[i] );
				results_Video_1_to_N.addScore(    fileScore[i]);
				results_Video_1_to_N.addX(        fileX[i]    );
				results_Video_1_to_N.addY(        fileY[i]    );
				results_Video_1_to_N.addW(        fileW[i]    );
				results_Video_1_to_N.addH(        fileH[i]    );
			}

			f.appendText2(resultsCurrent.toString() + "\n");
	
			return true;
		}

		/**
		 * Create a trans applet output reuslf from the current results into the master copy of all compuatation results.
		 * @param results_Video_1_to_N         The master copy to receive the current computation
		 * @param resultsCurrent The current copy 
		 * @param NumberOfSignatures The number of signatures to check
		 * @return true if the function succeeds, other false.
		 */         	  	
		private bool addCurrentResults_average(int j, string keyID, Results_1N results_Video_1_to_N, Results_1N resultsCurrent, int NumberOfSignatures)
		{
			f.appendText2("\n" + j + ". " + keyID + "\n");

			if ( results_Video_1_to_N == null)
			{
				f.appendText("Results Object not available!\n");
				return false;
			}
			if ( resultsCurrent == null)
			{
				f.appendText("Computation Results Object not available!\n");
				return false;
			}

			int n;
			n = resultsCurrent.getN();

			string[] filePath   = resultsCurrent.getImagePath();
			if (filePath==null)
			{
				f.appendText("Computation Results not available!\n");
				return false;
			}
			string[] fileName   = resultsCurrent.getImageName();
			string[] fileID     = resultsCurrent.getImageID();
			string[] fileScore  = resultsCurrent.getScore();
			string[] fileX      = resultsCurrent.getX();
			string[] fileY      = resultsCurrent.getY();
			string[] fileW      = resultsCurrent.getW();
			string[] fileH      = resultsCurrent.getH();

			int i;

			for (i=0 ; i < n ; i ++)
			{
				results_Video_1_to_N.addImageID(   fileID[i]    );
				results_Video_1_to_N.addImageName( fileName[i]  );
				results_Video_1_to_N.addImagePath( filePath[i]  );

				int score =0;
				try
				{
					// A score that is not a whole number, or a null score, is stored as 0, so for
					// example "87.5" becomes "0".
					score = int.Parse(fileScore[i]);
				}
				catch
				{
					score =0;
				}
				results_Video_1_to_N.addScore(     score.ToString()  );

				results_Video_1_to_N.addX(        fileX[i]     );
				results_Video_1_to_N.addY(        fileY[i]     );
				results_Video_1_to_N.addW(        fileW[i]     );
				results_Video_1_to_N.addH(        fileH[i]     );
				results_Video_1_to_N.addS(        keyID);
			}

			f.appendText2(resultsCurrent.toString() + "\n");
	
			return true;
		}

		/**
		 * Create a trans applet output reuslf from the current results into the master copy of all compuatation results.
		 * @param results_Video_1_to_N         The master copy to receive the current computation
		 * @param resultsCurrent The current copy 
		 * @param NumberOfSignatures The number of signatures to check
		 * @return true if the function succeeds, other false.
		 */         	  	
		private bool addCurrentResults_average(Results_1N results_Video_1_to_N, Results_1N resultsCurrent, int NumberOfSignatures)
		{
			if ( results_Video_1_to_N == null)
			{
				f.appendText("Results Object not available!\n");
				return false;
			}
			if ( resultsCurrent == null)
			{
				f.appendText("Computation Results Object not available!\n");
				return false;
			}

			int n = resultsCurrent.getN();

			string[] filePath   = resultsCurrent.getImagePath();
			if (filePath==null)
			{
				f.appendText("Computation Results not available!\n");
				return false;
			}
			string[] fileName   = resultsCurrent.getImageName();
			string[] fileID     = resultsCurrent.getImageID();
			string[] fileScore  = resultsCurrent.getScore();
			string[] fileX      = resultsCurrent.getX();
			string[] fileY      = resultsCurrent.getY();
			string[] fileW      = resultsCurrent.getW();
			string[] fileH      = resultsCurrent.getH();

			int i;

			for (i=0 ; i < n ; i ++)
			{
				results_Video_1_to_N.addImageID(   fileID[i]    );
				results_Video_1_to_N.addImageName( fileName[i]  );
				results_Video_1_to_N.addImagePath( filePath[i]  );

				int score =0;
				try
				{
					score = int.Parse(fileScore[i]);
				}
				catch
				{
					score =0;
				}
				results_Video_1_to_N.addScore(     score.ToString()  );


				results_Video_1_to_N.addX(        fileX[i]     );
				results_Video_1_to_N.addY(        fileY[i]     );
				results_Video_1_to_N.addW(        fileW[i]     );
				results_Video_1_to_N.addH(        fileH[i]     );
			}

			f.appendText2(resultsCurrent.toString() + "\n");
	
			return true;
		}

		/**
		 * Check all conditions for the library application programming interface.
		 * @return true if all conditions are satisfied.
		 */   	
		private bool library_Matching_1_N_check()
		{
			if (f.myLib.myKeyList == null)
			{
				f.setText("Key signatures not available!\n");
				f.appendText("Please enter a valid Key and get key signatures first!\n");
				return false;
			}

			if (script == null)
			{
				f.setText("Initiation Fails!\n");
				return false;
			}

			if (script.imageLibrary == null)
			{
				f.setText("Dynamic Library not available!\n");
				return false;
			}

			// A primary limit of 0 means nothing has been loaded, so matching is refused before
			// any key is tried.
			if (script.imageLibrary.getPrimaryLibraryLimit() == 0)
			{
				f.setText("Dynamic Library not loaded!\n");
				return false;
			}

			if (script.neuralFilter == null)
			{
				f.setText("Matching Engine fails, restart!\n");
				return false;
			}

			return true;
		}

		/**
		 * Check all conditions for the library application programming interface.
		 * @return true if all conditions are satisfied.
		 */   	
		private bool library_Matching_1_N_checkCurrentSignature()
		{
			if (script.imageSignature == null)
			{
				f.setText("Key Signature does not exist!\n");
				return false;
			}

			if (script.imageSignature.getStatus() <= 0)
			{
				f.setText("Key Signature computation fails!\n");
				return false;
			}

			return true;
		}

		/**
		 * check if blank screen.
		 * @return true if first signature is dark.
		 */   	
		private bool isDarkScreen() 
		{
			// Attribute 0 is read as brightness; below 100 the frame counts as dark and is
			// skipped, so 99 is skipped and 100 is matched.
			int brightness = script.imageSignature.getSignatureAttributes(0);
			if ( brightness < 100 )
			{
			    return true;
			}
			return false;
		}

		/**
		 * Query the library for a match (one to one to many)
		 * @param key Key Image File.
		 * @return A results_1N object.
		 */   	
		public bool library_Matching_1_N(string key, string b1File)  //final
		{
			bool bValue = true;

			bValue = library_Matching_1_N_check();
			if ( ! bValue )
			{
				return false;
            }
			

			//
			// the neural filter points to the library
			//
			bValue = script.neuralFilter.setLibrary(script.imageLibrary); 
			if ( ! bValue )
			{
				f.setText("Dynamic Library Assignment Fails!\n");
				return false;
			}
		

			Results_1N results_Video;         // contains all matches from all key frames.
			results_Video = new Results_1N(f.richTextBox1);
		
			f.richTextBox2.Clear();

			int i;
			bValue = true;

			int N_myKeyList = f.myLib.N_myKeyList;
			f.appendText("Number of Key Signatures: " + N_myKeyList + "\n");
			for (i=0;  i  < N_myKeyList; i++)
			{
			
				try
				{
				
					script.imageSignature = f.myLib.myKeyList[i];

					// Refresh lets the form repaint between keys, since the loop runs on the
					// caller's thread.
					f.Refresh();

					if ( ! library_Matching_1_N_checkCurrentSignature() )
					{
						return false;
					}

                    // Dark frames produce no match and no output line, so their index is simply
                    // absent from the report.
                    if (  !isDarkScreen()  )
                    {
					    //
					    // The master matching function
					    //
					    script.results_1N = script.neuralFilter.findMatch1N(script.imageSignature);
					    if (script.results_1N == null)
					    {
						    f.appendText("NeuralFilter 1:N Matching fails!\n");
						    return false;
					    }

					    if (script.results_1N.getStatus())
					    {
						    f.setText(script.imageSignature.getID() + "\n");						
                            f.appendText(script.results_1N.toString() + "\n");
						    f.appendText(script.results_1N.getNumberOfMatches() + " matches!\n");
						    // Only keys whose result status is true are collected; a failed key
						    // logs "No Match!" and the loop continues.
						    addCurrentResults_average(i, script.imageSignature.getID(), results_Video, script.results_1N, N_myKeyList);
						
					    }
					    else
					    {
						    f.appendText("No Match!\n");
					    }
                    }

				}
				catch (Exception e0)
				{
					// Any exception ends the whole run, so keys after the failing one are never
					// matched.
					f.appendText("NeuralFilter 1:N Matching fails:\n" + e0.ToString() + "\n");
					return false;
				}
			}

			f.appendText2("===========================================================\n");
			// The analysis report is written before the conversion, and is written even when the
			// analysis returns an error code.
			moreAnalysis(results_Video, b1File);

			if ( canPrint )
			{
				checkResults(results_Video);
			}

			// The combined matches are regrouped into per-video results; a null here aborts before
			// script.results_1N is replaced.
			VideoMatchingResults_1N resultsConversion = getVideoResultsFromImageResults(results_Video);

			if (resultsConversion == null)
			{
				return false;
			}

			bValue = getVideoResults(resultsConversion);
			if ( ! bValue)
			{
				return false;
			}

			// If no key was ever matched, script.results_1N may still be null or hold an older
			// run, and sort would act on that.
			script.results_1N         = script.results_1N.sort();

			return bValue;
		}

		/**
		 * More analysis (one to one to many)
		 * @param final_Video_1_to_N    The master results object
		 * @return A results_1N object.
		 */   	
		private bool moreAnalysis(Results_1N results_Video_1_to_N, string b1File)
		{
			VideoMatchingAnalysis vma = new VideoMatchingAnalysis(f.h70b);
			int value = vma.start(results_Video_1_to_N);
			if ( value != 0)
			{
				f.appendText2("Error in Analysis\n");
			}
			createFile1(vma.toStringFile(), b1File);

			return true;
		}

		/**
		 * Print the collected matches as a tab separated table.
		 * @param final_Video_1_to_N    The master results object
		 */   	
		private void checkResults(Results_1N results_Video_1_to_N)
		{
			try
			{
				if (results_Video_1_to_N.getNumberOfMatches() == 0)
				{
					return;
				}

				StringBuilder sb = new StringBuilder();

				int Npath;
				int j;

				sb.Append("Key\tID\tName\tPath\tScore\tX\tY\tW\tH\n");
				Npath = results_Video_1_to_N.getNumberOfMatches();
				for (j=0; j < Npath; j++)
				{
					sb.Append(
						  results_Video_1_to_N.getS(j)          + "\t"
						+ results_Video_1_to_N.getImageID(j)    + "\t"
						+ results_Video_1_to_N.getImageName(j)  + "\t"
						+ results_Video_1_to_N.getImagePath(j)  + "\t"
						+ results_Video_1_to_N.getScore(j)      + "\t"
						+ results_Video_1_to_N.getX(j)          + "\t"
						+ results_Video_1_to_N.getY(j)          + "\t"
						+ results_Video_1_to_N.getW(j)          + "\t"
						+ results_Video_1_to_N.getH(j)          + "\n"
						);
				}

				f.appendText2(sb.ToString());
			
			}
			catch (Exception e)
			{
				f.appendText(e.ToString());
			}
		}

		/**
		 * Query the library for a match (one to one to many) while running in local loop.
		 * @param key Key Image File.
		 * @return A results_1N object.
		 */   	
		public bool library_Matching_N_N_InnerLoop(string key)  //final
		{
			bool bValue = true;

			bValue = library_Matching_1_N_check();
			if ( ! bValue )
			{
				return false;
			}
			
			//
			// the neural filter points to the library
			//
			bValue = script.neuralFilter.setLibrary(script.imageLibrary); 
			if ( ! bValue )
			{
				f.setText("Dynamic Library Assignment Fails!\n");
				return false;
			}
			
			Results_1N results_Video;         // contains all matches from all key frames.
			results_Video = new Results_1N(f.richTextBox1);
		
			f.richTextBox2.Clear();

			int i;
			bValue = true;

			int N_myKeyList = f.myLib.N_myKeyList;
			f.appendText("Number of Key Signatures: " + N_myKeyList + "\n");
			for (i=0;  i  < N_myKeyList; i++)
			{
			
				try
				{
				
					script.imageSignature = f.myLib.myKeyList[i];

					f.Refresh();
                    // The key index and ID are written before the signature check, so a null entry
                    // throws here and is caught below.
                    f.appendText2("\n" + i + ". " + script.imageSignature.getID() + "\n");

					if ( ! library_Matching_1_N_checkCurrentSignature() )
					{
						return false;
					}

                    if ( ! isDarkScreen() )
                    {
					    //
					    // The master matching function
					    //
					    script.results_1N = script.neuralFilter.findMatch1N(script.imageSignature);
					    if (script.results_1N == null)
					    {
						    f.appendText("NeuralFilter 1:N Matching fails!\n");
						    return false;
					    }

					    if (script.results_1N.getStatus())
					    {
						    f.setText(script.imageSignature.getID() + "\n");						
						    f.appendText( script.results_1N.toString() + "\n");
						    f.appendText(script.results_1N.getNumberOfMatches() + " matches!\n");
				
						    addCurrentResults_average(results_Video, script.results_1N, N_myKeyList);
						
					    }
					    else
					    {
						    f.appendText("No Match!\n");
					    }
                    }

				}
				catch (Exception e)
				{
					f.appendText("NeuralFilter 1:N Matching fails:\n" + e.ToString() + "\n");
					return false;
				}

			}

			VideoMatchingResults_1N resultsConversion = getVideoResultsFromImageResults(results_Video);

			if (resultsConversion == null)
			{
				return false;
			}

			bValue = getVideoResults(resultsConversion);
			// The text is appended to sbNN before bValue is checked, so a failed conversion still
			// leaves an entry for this key.
			createFileString(key);
			if ( ! bValue)
			{
				return false;
			}

			//
			// Summarize the results.
			//
			script.results_1N = script.results_1N.sort();
			f.appendText2("===========================================================\n");
			f.appendText2(script.results_1N.toString());

			return bValue;
		}

		//
		//
		private bool getVideoResults(VideoMatchingResults_1N resultsConversion)
		{
			try
			{
				script.results_1N.clear();
				int n =resultsConversion.getN();
				for (int i=0; i<n; i++) 
				{
					script.results_1N.addImageID(resultsConversion.getElement(i).theID);
					script.results_1N.addImagePath(resultsConversion.getElement(i).thePath);
					script.results_1N.addImageName(resultsConversion.getElement(i).theName);
					script.results_1N.addScore(resultsConversion.getElement(i).theScore);
					script.results_1N.addX(resultsConversion.getElement(i).theX);
					script.results_1N.addY(resultsConversion.getElement(i).theY);
					script.results_1N.addW(resultsConversion.getElement(i).theW);
					script.results_1N.addH(resultsConversion.getElement(i).theH);
				}
			}
			catch (Exception e)
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}

		//
		//
		private VideoMatchingResults_1N getVideoResultsFromImageResults(Results_1N results_Video_1_to_N)   //final
		{
			if (results_Video_1_to_N==null)
			{
				return (null);
			}
			
			try
			{
				string[] filePath   = results_Video_1_to_N.getImagePath();
				if (filePath==null)
				{
					f.appendText("Computation Results not available!\n");
					return null;
				}
				string[] fileName   = results_Video_1_to_N.getImageName();
				string[] fileID     = results_Video_1_to_N.getImageID();
				string[] fileScore  = results_Video_1_to_N.getScore();
				string[] fileX      = results_Video_1_to_N.getX();
				string[] fileY      = results_Video_1_to_N.getY();
				string[] fileW      = results_Video_1_to_N.getW();
				string[] fileH      = results_Video_1_to_N.getH();				   

				// n is taken from the name array, so every other array must be at least this long.
				int n = fileName.Length;
							
				VideoMatchingResults_1N finalResults = new VideoMatchingResults_1N(n, h70);
				// One TheElement is reused for every insert, so insertElement must copy its fields
				// or all entries would share the last values.
				TheElement obj = new TheElement();
				bool bValue = true;

				int i;
				for (i=0;  i  < n; i++)
				{										
					obj.theID    = fileID[i];     
					obj.thePath  = filePath[i];   
					obj.theName  = fileName[i];   
					obj.theScore = fileScore[i];  
					obj.theX     = fileX[i];      
					obj.theY     = fileY[i];      
					obj.theW     = fileW[i];
					obj.theH     = fileH[i];

					bValue = finalResults.insertElement(obj);
					if (!bValue)
					{
						f.appendText("Image results to video results creation fails at " + i + "!\n");
						return null;
					}
				}
				f.setText(finalResults.toString());
				return finalResults;
			}
			catch (Exception e) 
			{
				f.appendText(e.ToString() + "\n");
				return null;
			}
		}

		/**
		 * Create a file on disk.
		 * @param key Key Image File.
		 */   	
		private bool createFile(string key, string b1File)
		{
			bool bValue = false;
			// The extension is cut at the last dot; a name without a dot gives -1 and Substring
			// throws, which is caught and logged.
			int i = b1File.LastIndexOf(".");
			string htmlFile1  = b1File.Substring(0, i) + ".htm";
			string htmlFile2  = b1File.Substring(0, i) + ".html";

			// write out tabulated file
			string sText = script.results_1N.toStringTextFile();
			string sHtml1 = script.results_1N.toStringHtmlFile1(key);
			string sHtml2 = script.results_1N.toStringHtmlFile2(key);

			try
			{
				bValue = h70.saveFile(b1File, sText);
				if (!bValue)
				{
					f.appendText(b1File + " creation fails!\n");
					return false;
				}
				f.appendText(b1File + " has been created!\n");
				h70.openFile(b1File);				

				// The two HTML writes ignore their results, so only the text file decides the
				// return value.
				bValue = h70.saveFile(htmlFile1, sHtml1);

				bValue = h70.saveFile(htmlFile2, sHtml2);

			}
			catch (Exception e) 
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}

			return true;
		}

		/**
		 * Create a file on disk with pass in content.
		 * @param key Key Image File.
		 */   	
		private bool createFile1(string sContents, string b1File)
		{
			bool bValue=false;

			try
			{
				bValue = h70.saveFile(b1File, sContents);
				if (!bValue)
				{
					f.appendText(b1File + " creation fails!\n");
					return false;
				}
				f.appendText(b1File + " has been created!\n");
				h70.openFile(b1File);
			}
			catch (Exception e) 
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}

		/**
		 * Append the key and its results to the string builder.
		 * @param key Key Image File.
		 */   	
		internal bool createFileString(string key)
		{
			sbNN.Append(key);
			// Each line ends in a carriage return and a newline, so key blocks are separated by
			// Windows line breaks.
			sbNN.Append("\r\n");
			string results  = script.results_1N.toStringTextFile();
			sbNN.Append(results);
			sbNN.Append("\r\n");
			return true;
		}

		/**
		 * Create a file on disk.
		 * @param key Key Image File.
		 */   	
		internal bool createFileNN(string sContents, string b1File)
		{
			try
			{
				// The save result is ignored; only an exception makes this return false.
				h70.saveFile(b1File, sContents);
			}
			catch (Exception e) 
			{
				f.appendText(e.ToString() + "\n");
				return false;
			}
			return true;
		}
	}
}
