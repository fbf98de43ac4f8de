/*
 * Drives a Windows Forms video matcher. The user picks a key video and a source folder, and each
 * chosen clip is loaded into one of the form's three video viewers, where the code steps through
 * source clips, match results and frames. Source clip details come in as parallel string arrays,
 * either from a folder listing or from the stored signature library. They are loaded into
 * ImageList70 cursors that are moved together, so the current ID, name, path and segment always
 * describe one clip. The signature methods walk those cursors to add each loadable clip to the
 * library and save it, and keySource0 adds and matches each video in the key folder. Play and stop
 * buttons only set flags, while the next_*_Image methods advance a per-viewer time pointer by the
 * viewer's step and wrap it near the clip end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.Input70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.ImageList70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.Results_1N;

using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImagePreProcessing70;

using Peldador.TransApplet70.TransAppletParameters70;
using Peldador.TransApplet70.EntryPoint70;
using Peldador.TransApplet80.VideoFinderInput80;
using Peldador.TransApplet80.VideoInput80;
using Peldador.TransApplet70.Batch70;

namespace Peldador.VideoFinder70
{
    /// <summary>
    /// Keeps all selection, cursor and playback state for one Form1. Every visible change goes
    /// through that form's text boxes, picture boxes and its three video viewers, so one instance
    /// belongs to one form.
    /// </summary>
    public class GUIRelated
    {
        /// <summary>
        /// The owning form. It also holds the three viewers videoKey, videoSource and videoResults,
        /// which the fresh* methods below replace with new objects.
        /// </summary>
        Form1 f;
        /// <summary>
        /// Read once in the constructor from the form's menu-to-API object. The folder search
        /// methods stop with a message when it or its input member is null.
        /// </summary>
        internal EntryPoint70 script;
        /// <summary>
        /// The source listing object. It is a separate instance from the key one below, so listing
        /// the key folder does not overwrite the source listing. Both write to the form's rich text
        /// box.
        /// </summary>
        VideoFinderInput80 videoFinderInput80;
        internal VideoFinderInput80 videoFinderInput80_key;

        // some important variables
        string keyDir = "";

        internal int iLive = 1;
        /// <summary>
        /// Cleared whenever a source search is started through Button_SearachSource.
        /// </summary>
        internal bool canLiveStart = false;
        VideoFileFormats vfc = new VideoFileFormats(); // object of video file checker

        /// <summary>
        /// Eight display labels for modes, indexed 0 to 7.
        /// </summary>
        string[] strMode = new string[] { "Dir", "File", "Sub Dir", "F Segment", "Database", "D Segment", "Video File", "LiveVideo" };

        // for source image
        float videoFilePointerKey;
        /// <summary>
        /// Current position in seconds for each of the three viewers (key, source, result). Each is
        /// set to its viewer's start second when a clip loads, and moved by the matching
        /// next_*_Image method.
        /// </summary>
        float videoFilePointerSource;
        float videoFilePointerResult;
        internal int iMode = 0;
        /// <summary>
        /// When true, the two bulk signature methods print the whole source library after saving
        /// it. Button_SourceSignature_current prints whatever this flag says.
        /// </summary>
        internal bool canPrint = false;
        
        /// <summary>
        /// Parallel arrays for the source set: index i in each array describes the same clip.
        /// imageAbsoultePath holds the full file path, and its length drives the listing and
        /// signature loops. The other arrays are strings taken from the listing or the signature
        /// library.
        /// </summary>
        internal string[] imageAbsoultePath = null;
        internal string[] imageID = null;
        internal string[] imageName = null;
        internal string[] imagePath = null;
        internal string[] imageX = null;
        internal string[] imageY = null;
        internal string[] imageW = null;
        internal string[] imageH = null;

        /// <summary>
        /// Same layout for the key folder, filled by keySource0 through the key listing object.
        /// </summary>
        internal string[] imageAbsoultePath_key = null;
        internal string[] imageID_key = null;
        internal string[] imageName_key = null;
        internal string[] imagePath_key = null;
        internal string[] imageX_key = null;
        internal string[] imageY_key = null;
        internal string[] imageW_key = null;
        internal string[] imageH_key = null;
        

        /// <summary>
        /// Cursors over the source arrays. setLists loads them and the data_*_Source helpers move
        /// all eight at once. Only imageAbsoultePathList's status is checked, so every array must
        /// have the same length for the other fields to stay in step with the path.
        /// </summary>
        internal ImageList70 imageAbsoultePathList = new ImageList70();
        internal ImageList70 imageIDList = new ImageList70();
        internal ImageList70 imageNameList = new ImageList70();
        internal ImageList70 imagePathList = new ImageList70();
        internal ImageList70 imageXList = new ImageList70();
        internal ImageList70 imageYList = new ImageList70();
        internal ImageList70 imageWList = new ImageList70();
        internal ImageList70 imageHList = new ImageList70();

        /// <summary>
        /// Fields of the source clip under the cursor, refreshed together by the data_*_Source
        /// helpers and printed by printSource.
        /// </summary>
        internal string theAbsoluete_Source = "";
        internal string theID_Source = "";
        internal string theName_Source = "";
        internal string thePath_Source = "";
        internal string theX_Source = "";
        internal string theY_Source = "";
        internal string theW_Source = "";
        internal string theH_Source = "";
        internal string theScore_Source = "";

        /// <summary>
        /// Fields of the result under the cursor. theAbsoluete_Result is not read from a list; it
        /// is built by joining the path and name strings.
        /// </summary>
        internal string theAbsoluete_Result = "";
        internal string theID_Result = "";
        internal string theName_Result = "";
        internal string thePath_Result = "";
        internal string theX_Result = "";
        internal string theY_Result = "";
        internal string theW_Result = "";
        internal string theH_Result = "";
        internal string theScore_Result = "";

        /// <summary>
        /// Parallel arrays for match results, one entry per result including its score as a string.
        /// setListsOutput loads them into the output cursors below.
        /// </summary>
        internal string[] outputImageID = null;
        internal string[] outputImageName = null;
        internal string[] outputImageScore = null;
        internal string[] outputImagePath = null;
        internal string[] outputImageX = null;
        internal string[] outputImageY = null;
        internal string[] outputImageW = null;
        internal string[] outputImageH = null;

        /// <summary>
        /// Output cursors, moved together by the data_*_Results helpers. setListsOutput does not
        /// load outputImageAbsoultePathList; the full result path is joined from the path and name
        /// cursors.
        /// </summary>
        internal ImageList70 outputImageAbsoultePathList = new ImageList70();
        private ImageList70 outputImageIDList = new ImageList70();
        private ImageList70 outputImageNameList = new ImageList70();
        private ImageList70 outputImagePathList = new ImageList70();
        private ImageList70 outputImageXList = new ImageList70();
        private ImageList70 outputImageYList = new ImageList70();
        private ImageList70 outputImageWList = new ImageList70();
        private ImageList70 outputImageHList = new ImageList70();
        private ImageList70 outputImageScoreList = new ImageList70();

        /// <summary>
        /// Holds the last bitmap fetched for each viewer, which is also the image its picture box
        /// shows.
        /// </summary>
        internal GarbageImages gbImg = new GarbageImages();

        /// <summary>
        /// The form's mainMenuToAPI must already be set, because script is read from it here. A
        /// null script is not caught here; only the search methods report it later.
        /// </summary>
        public GUIRelated(Form1 f1)
        {
            f = f1;
            script = f.mainMenuToAPI.script;
            videoFinderInput80 = new VideoFinderInput80(f.richTextBox1);
            videoFinderInput80_key = new VideoFinderInput80(f.richTextBox1);
        }

        #region Image Display scheme
        /// <summary>
        /// Lets the user choose a key video and shows its start frame in pictureBox1. Cancelling
        /// the dialog returns true, since nothing failed. A rejected format, a file that will not
        /// load, a null frame or an exception returns false.
        /// </summary>
        public bool Button_Key()
        {
            try
            {
                if (f.openFileDialog1.ShowDialog() != DialogResult.OK) return true;
                string sFileName = f.openFileDialog1.FileName;
                keyDir = Directory.GetCurrentDirectory();
                // The format check runs before the viewer is rebuilt, so a rejected file leaves
                // the previous key video and its picture in place.
                bool done = vfc.checkVideoFormats(sFileName);
                if (!done)
                {
                    f.appendText("Not accepted video file\n");
                    return false;
                }

                // The viewer is rebuilt before setVideoFile, so the new clip opens in a fresh
                // object that still has the old start, end, step and image folder.
                freshVideoKey();
                f.videoKey.setVideoFile(sFileName);
                if (!f.videoKey.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n" + f.videoKey.getMessage());
                    return false;
                }
                f.textBox1.Text = sFileName;
                f.appendText(sFileName + "\n");

                // The pointer starts at the configured start second, and the frame shown is the
                // one at that second. next_Key_Image steps on from this value.
                videoFilePointerKey = f.videoKey.getSeconds_Start();

                gbImg.bMapKey = null;
                gbImg.bMapKey = f.videoKey.getBitmap(videoFilePointerKey);
                if (gbImg.bMapKey == null) return false;
                f.pictureBox1.Image = gbImg.bMapKey;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces f.videoKey with a new VideoInput80 that keeps the old viewer's start, end, step
        /// and image folder. f.videoKey must be non-null on entry, because its settings are read
        /// first. The old reference is dropped and a collection forced before the new object is
        /// built, so the old viewer can be reclaimed.
        /// </summary>
        private void freshVideoKey() 
        {
            float start = f.videoKey.getSeconds_Start();
            float end = f.videoKey.getSeconds_End();
            float step = f.videoKey.getSeconds_Step();
            string imagesDir = f.videoKey.getVideoToImagesDir();
            f.videoKey = null;
            GC.Collect();
            f.videoKey = new VideoInput80();
            f.videoKey.setSeconds_Start(start);
            f.videoKey.setSeconds_End(end);
            f.videoKey.setSeconds_Step(step);
            f.videoKey.setVideoToImagesDir(imagesDir);

        }

        /// <summary>
        /// Loads a key video by path without a dialog; keySource0 calls it for each file. Unlike
        /// the dialog version it checks File.Exists first and leaves keyDir unchanged. A missing
        /// file, rejected format, failed load, null frame or exception returns false.
        /// </summary>
        public bool Button_Key(string sFileName)
        {
            try
            {
                if (!File.Exists(sFileName))
                {
                    f.appendText("File Does Not Exist: " + sFileName + "\n");
                    return false;
                }

                bool done = vfc.checkVideoFormats(sFileName);
                if (!done)
                {
                    f.appendText("Not accepted video file\n");
                    return false;
                }

                freshVideoKey();
                f.videoKey.setVideoFile(sFileName);
                if (!f.videoKey.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n" + f.videoKey.getMessage());
                    return false;
                }
                f.textBox1.Text = sFileName;
                f.appendText(sFileName + "\n");

                videoFilePointerKey = f.videoKey.getSeconds_Start();

                gbImg.bMapKey = null;
                gbImg.bMapKey = f.videoKey.getBitmap(videoFilePointerKey);
                if (gbImg.bMapKey == null) return false;
                f.pictureBox1.Image = gbImg.bMapKey;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears canLiveStart, then runs the folder search. Both branches call searachSource0, so
        /// iMode does not change which search runs.
        /// </summary>
        public void Button_SearachSource(int iMode) 
        {
            canLiveStart = false;
            if (iMode == 0) searachSource0(); // dir only
            else searachSource0();
        }

        /// <summary>
        /// Builds the source set from a chosen folder. It lists the folder into imageAbsoultePath,
        /// reads the matching per-clip fields, shows the list, loads the cursors and finally
        /// displays the first clip. Cancelling returns false, unlike Button_Key. The return value
        /// comes from Button_First_source, so a listing that works but whose first clip cannot be
        /// shown still returns false.
        /// </summary>
        private bool searachSource0()
        {
            try
            {
                
                if (f.folderBrowserDialog1.ShowDialog() != DialogResult.OK) return false;
                string sFileName = f.folderBrowserDialog1.SelectedPath;
                if (script == null)
                {
                    f.appendText("Script object fails!\n");
                    return false;
                }
                if (script.input == null)
                {
                    f.appendText("Script.input object fails!\n");
                    return false;
                }
                // The other per-clip fields are read from this same listing object only after it
                // has listed the chosen folder.
                imageAbsoultePath = videoFinderInput80.getDirList(sFileName);
                if (imageAbsoultePath == null)
                {
                    f.appendText("Data Source fails!\n");
                    return false;
                }

                getSourcedata();

                // printList puts the folder in textBox2 and replaces the rich text with a numbered
                // listing. The cursors are loaded after that, just before Button_First_source
                // reads the first entry.
                printList(sFileName, sFileName + ":\n");
                setLists();
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return Button_First_source(false);
        }

        /// <summary>
        /// Runs every video in keyDir through the key matcher and writes out the collected results.
        /// keyDir is set only by the dialog version of Button_Key, so a key must have been picked
        /// that way first; while keyDir is empty the listing is given an empty path. Each file is
        /// loaded with Button_Key(string), which replaces f.videoKey and the pictureBox1 image as
        /// the loop goes.
        /// </summary>
        internal bool keySource0()
        {
            try
            {
                bool done;
                string sFileName = keyDir;
                f.appendText(keyDir + "\n");
                if (script == null)
                {
                    f.appendText("Script object fails!\n");
                    return false;
                }
                if (script.input == null)
                {
                    f.appendText("Script.input object fails!\n");
                    return false;
                }
                imageAbsoultePath_key = videoFinderInput80_key.getDirList(sFileName);
                if (imageAbsoultePath_key == null)
                {
                    f.appendText("Data Source fails!\n");
                    return false;
                }

                getKeydata();

                printList_key(sFileName, sFileName + ":\n");

                // For each key, the steps run in this order: load the video, add its signature as
                // a key, then match it against the library. A key that fails to load is skipped.
                for (int i = 0; i < imageAbsoultePath_key.Length; i++)
                {
                    // The load and the matcher both take the path from textBox1, and
                    // Button_Key(string) writes the same path there again when the load succeeds.
                    f.textBox1.Text = imageAbsoultePath_key[i];
                    if (!Button_Key(f.textBox1.Text)) continue;
                    f.myLib.add_Key_new();
                    done = f.mainMenuToAPI.library_Matching_N_N_InnerLoop(f.textBox1.Text);
                }

                // The text gathered in mainMenuToAPI.sbNN is written to b1.txt in the data folder,
                // and the file is opened only if the write reports success. done is reassigned
                // here, so the value left by the last match does not affect this step.
                done = f.mainMenuToAPI.createFileNN(f.mainMenuToAPI.sbNN.ToString(), f.dataDir + "b1.txt");
                if (done) f.mainMenuToAPI.h70.openFile(f.dataDir + "b1.txt");
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }


        /// <summary>
        /// Rebuilds the source arrays from the stored signature library, keeping one entry per
        /// distinct file name whose file still exists on disk. It walks the list twice. The first
        /// pass counts the entries that pass the filter so the arrays can be sized. The second pass
        /// fills them using the same filter and a new MyArray, so k ends equal to count. A null
        /// template in either pass returns false, as does a count of zero.
        /// </summary>
        private bool getSourcedata_FromSignatureLibrary()
        {
            try
            {
                SignatureList list = script.imageLibrary.getList();
                if (list == null)
                {
                    f.appendText("Source Image Library fails! \n");
                    return false;
                }

                abmBioLayerBioTemplate template;

                MyArray ma = new MyArray();
                bool allSourceFileExist = true;
                string fileName;

                int count = 0;
                list.Reset();
                int index;
                while (!list.EndOfList())
                {
                
                    template = list.CurrentItem();
                    if (template == null) 
                    {
                        f.appendText("Key Image Signature fails! \n");
                        return false;
                    }
                    
                    // Duplicates are judged by file name alone, while existence is checked on
                    // directory plus name. Example: templates a/x.avi (missing), b/x.avi and
                    // c/x.avi (both present) give one entry, b/x.avi. A missing file's name is
                    // never recorded, and c finds x.avi already taken. Once MyArray is full, no
                    // further names are accepted.
                    index = ma.find(template.getFileName());
                    // Directory and name are joined with nothing between them, so the stored
                    // directory must end with a separator for the existence check to find the
                    // file.
                    fileName = template.getDir() + template.getFileName();
                    allSourceFileExist = File.Exists(fileName);
                    
                    if (index < 0 && !ma.isFull())
                    {
                        if (allSourceFileExist) 
                        {
                            count += 1;
                            ma.setElement(template.getFileName());
                        }
                    }
                    list.Advance();
                }
                
                // A count of zero covers both an empty library and one whose files have all moved.
                // The source arrays keep their earlier contents in that case.
                if( count == 0 )
                {
                    f.appendText("Source Video Library empty\n or Source Video Library has been moved! \n");
                    return false;
                }

                // setting lists
                imageAbsoultePath = new string[count];
                imageID = new string[count];
                imageName = new string[count];
                imagePath = new string[count];
                imageX = new string[count];
                imageY = new string[count];
                imageW = new string[count];
                imageH = new string[count];
                // A new MyArray and a reset list give the second pass the same sequence and the
                // same accept decisions as the counting pass.
                ma = new MyArray();
                list.Reset();
                int k = 0;
                while (!list.EndOfList())
                {

                    template = list.CurrentItem();
                    if (template == null) 
                    {
                        f.appendText("Key Image Signature fails! \n"); 
                        return false;
                    }
                    
                    index = ma.find(template.getFileName());
                    fileName = template.getDir() + template.getFileName();
                    
                    allSourceFileExist = File.Exists(fileName);
                    
                    if (index < 0 && !ma.isFull())
                    {
                        if (allSourceFileExist)
                        {
                            // k advances only for accepted entries, so the arrays fill from index
                            // 0 with no gaps. Each accepted path is also echoed to the rich text.
                            imageAbsoultePath[k] = template.getDir() + template.getFileName();
                            imageID[k] = template.getID();
                            imageName[k] = template.getFileName();
                            imagePath[k] = template.getDir();
                            imageX[k] = template.getImageX();
                            imageY[k] = template.getImageY();
                            imageW[k] = template.getImageW();
                            imageH[k] = template.getImageH();

                            ma.setElement(template.getFileName());
                            f.appendText(imageAbsoultePath[k] + "\n");
                            k += 1;
                        }
                    }
                    
                    list.Advance();
                }
                f.appendText("Source Clips loading Completed!\n");
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the source set from the signature library instead of a folder. It loads the
        /// cursors but does not show a clip; call Button_First_source afterwards to display the
        /// first one. printList with empty strings clears textBox2 and replaces the paths echoed
        /// during loading with the numbered list.
        /// </summary>
        internal bool searachSource_FromSignatureLibrary()
        {
            f.appendText("Source Video Clips loading ...!\n");
            try
            {
                bool done = getSourcedata_FromSignatureLibrary();
                if (!done) return false;
                printList("", "");
                setLists();
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }
        



        /// <summary>
        /// Copies the seven non-path fields from the source listing object. imageAbsoultePath
        /// itself was set by getDirList before this call.
        /// </summary>
        private void getSourcedata()
        {
            imageID = videoFinderInput80.getID();
            imageName = videoFinderInput80.getName();
            imagePath = videoFinderInput80.getPath();
            imageX = videoFinderInput80.getX();
            imageY = videoFinderInput80.getY();
            imageW = videoFinderInput80.getW();
            imageH = videoFinderInput80.getH();
        }

        /// <summary>
        /// Same copy for the key listing object into the *_key arrays.
        /// </summary>
        private void getKeydata()
        {
            imageID_key = videoFinderInput80_key.getID();
            imageName_key = videoFinderInput80_key.getName();
            imagePath_key = videoFinderInput80_key.getPath();
            imageX_key = videoFinderInput80_key.getX();
            imageY_key = videoFinderInput80_key.getY();
            imageW_key = videoFinderInput80_key.getW();
            imageH_key = videoFinderInput80_key.getH();
        }

        /// <summary>
        /// Sets textBox2, replaces the rich text with the heading, then appends one line per source
        /// clip in the form "index path". imageAbsoultePath must be non-null.
        /// </summary>
        private void printList(string textBoxString, string richtextBoxString)
        {
            f.textBox2.Text = textBoxString;
            f.setText(richtextBoxString);
            for (int i = 0; i < imageAbsoultePath.Length; i++)
                f.appendText("" + i + " " + imageAbsoultePath[i] + "\n");
        }

        /// <summary>
        /// Same numbered listing for the key paths. textBox2 is left as it is.
        /// </summary>
        private void printList_key(string textBoxString, string richtextBoxString)
        {
            f.setText(richtextBoxString);
            for (int i = 0; i < imageAbsoultePath_key.Length; i++)
                f.appendText("" + i + " " + imageAbsoultePath_key[i] + "\n");
        }

        /// <summary>
        /// Run this after the source arrays are replaced, so the cursors are loaded from the new
        /// set before the first clip is read.
        /// </summary>
        private void setLists()
        {
            imageAbsoultePathList.setList(imageAbsoultePath);
            imageIDList.setList(imageID);
            imageNameList.setList(imageName);
            imagePathList.setList(imagePath);
            imageXList.setList(imageX);
            imageYList.setList(imageY);
            imageWList.setList(imageW);
            imageHList.setList(imageH);
        }

        /// <summary>
        /// Moves all eight source cursors to their first entry in one step. The Next and Previous
        /// helpers below step them the same way, so the the*_Source fields always come from one
        /// index.
        /// </summary>
        private void data_First_Source()
        {
            theAbsoluete_Source = imageAbsoultePathList.getFirst();
            theID_Source = imageIDList.getFirst();
            theName_Source = imageNameList.getFirst();
            thePath_Source = imagePathList.getFirst();
            theX_Source = imageXList.getFirst();
            theY_Source = imageYList.getFirst();
            theW_Source = imageWList.getFirst();
            theH_Source = imageHList.getFirst();
        }

        private void data_Next_Source()
        {
            theAbsoluete_Source = imageAbsoultePathList.getNext();
            theID_Source = imageIDList.getNext();
            theName_Source = imageNameList.getNext();
            thePath_Source = imagePathList.getNext();
            theX_Source = imageXList.getNext();
            theY_Source = imageYList.getNext();
            theW_Source = imageWList.getNext();
            theH_Source = imageHList.getNext();
        }

        private void data_Previous_Source()
        {
            theAbsoluete_Source = imageAbsoultePathList.getPrevious();
            theID_Source = imageIDList.getPrevious();
            theName_Source = imageNameList.getPrevious();
            thePath_Source = imagePathList.getPrevious();
            theX_Source = imageXList.getPrevious();
            theY_Source = imageYList.getPrevious();
            theW_Source = imageWList.getPrevious();
            theH_Source = imageHList.getPrevious();
        }

        /// <summary>
        /// Prints the current source clip's fields. The segment line is X, Y, W and H separated by
        /// spaces.
        /// </summary>
        private void printSource()
        {
            f.appendText("ID: " + theID_Source + "\n");
            f.appendText("Name: " + theName_Source + "\n");
            f.appendText("Path: " + thePath_Source + "\n");
            f.appendText("Segment: " + theX_Source + " "
                                     + theY_Source + " "
                                     + theW_Source + " "
                                     + theH_Source + "\n");
        }

        /// <summary>
        /// Same printout for the current result. Callers append the score separately.
        /// </summary>
        private void printResult()
        {
            f.appendText("ID: " + theID_Result + "\n");
            f.appendText("Name: " + theName_Result + "\n");
            f.appendText("Path: " + thePath_Result + "\n");
            f.appendText("Segment: " + theX_Result + " "
                                     + theY_Result + " "
                                     + theW_Result + " "
                                     + theH_Result + "\n");
        }

        /// <summary>
        /// Same rebuild as freshVideoKey for the source viewer, but the new object is built with
        /// the argument "tmp1". The results viewer uses "tmp2", so each viewer gets its own
        /// argument. f.videoSource must be non-null on entry.
        /// </summary>
        private void freshVideoSource()
        {
            float start = f.videoSource.getSeconds_Start();
            float end = f.videoSource.getSeconds_End();
            float step = f.videoSource.getSeconds_Step();
            string imagesDir = f.videoSource.getVideoToImagesDir();
            f.videoSource = null;
            GC.Collect();
            f.videoSource = new VideoInput80("tmp1");
            f.videoSource.setSeconds_Start(start);
            f.videoSource.setSeconds_End(end);
            f.videoSource.setSeconds_Step(step);
            f.videoSource.setVideoToImagesDir(imagesDir);

        }
        /// <summary>
        /// Moves the source cursors to the first clip, loads it into f.videoSource, shows its start
        /// frame in pictureBox2 and prints its fields. printNewLine clears the rich text before
        /// printing. searachSource0 passes false so the folder listing stays above. It returns
        /// false when the list is not ready, the file is missing, the load fails, the frame is null
        /// or an exception occurs.
        /// </summary>
        public bool Button_First_source(bool printNewLine)
        {
            if (!imageAbsoultePathList.getStatus())
            {
                f.setText("Display Search Image Fail!\nPlease specify search source!\n");
                return false;
            }
            if (imageAbsoultePathList == null)
            {
                f.setText("Display Search Image Fail!\nPlease specify search source!\n");
                return false;
            }

            data_First_Source();

            try
            {
                // The path is trimmed for both the existence check and the load, so stray spaces
                // in a listed path do not make either one fail.
                if (!File.Exists(theAbsoluete_Source.Trim()))
                {
                    f.appendText("File Does Not Exist: " + theAbsoluete_Source.Trim() + "!\n");
                    return false;
                }
                freshVideoSource();
                f.videoSource.setVideoFile(theAbsoluete_Source.Trim());
                if (!f.videoSource.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n" + f.videoSource.getMessage());
                    return false;
                }

                videoFilePointerSource = f.videoSource.getSeconds_Start();
                gbImg.bMapSource = null;
                gbImg.bMapSource = f.videoSource.getBitmap(videoFilePointerSource);
                if (gbImg.bMapSource == null) return false;
                f.pictureBox2.Image = gbImg.bMapSource;
               
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\nCurrent Video: "+ theAbsoluete_Source+"\n");
                return false;
            }
            if (printNewLine) f.setText("");
            printSource();
            return true;
        }

        /// <summary>
        /// Steps the cursors forward before trying the file. A clip that fails to load is still
        /// passed over, and the next call moves beyond it; Button_SourceSignature depends on this.
        /// On success the rich text is cleared and the new clip's fields are printed. An exception
        /// here reports only the path, not the exception text.
        /// </summary>
        public bool Button_Next_source()
        {
            if (!imageAbsoultePathList.getStatus())
            {
                f.setText("Display Search Image Fail!\nPlease specify search source!\n");
                return false;
            }
            data_Next_Source();
            try
            {
                if (!File.Exists(theAbsoluete_Source.Trim()))
                {
                    f.appendText("File Does Not Exist: " + theAbsoluete_Source.Trim() + "!\n");
                    return false;
                }
                freshVideoSource();
                f.videoSource.setVideoFile(theAbsoluete_Source.Trim());
                if (!f.videoSource.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n" + f.videoSource.getMessage());
                    return false;
                }

                videoFilePointerSource = f.videoSource.getSeconds_Start();
                gbImg.bMapSource = null;
                gbImg.bMapSource = f.videoSource.getBitmap(videoFilePointerSource);
                if (gbImg.bMapSource == null) return false;
                // The picture box is emptied and a collection forced before the new bitmap is
                // assigned, so the box no longer holds the previous image when collection runs.
                f.pictureBox2.Image = null;
                GC.Collect();
                f.pictureBox2.Image = gbImg.bMapSource;
                
            }
            catch
            {
                f.appendText("Invalid image: " + theAbsoluete_Source + "\n");
                return false;
            }
            f.richTextBox1.Clear();
            printSource();
            return true;
        }

        /// <summary>
        /// Mirror of Button_Next_source that steps the cursors back. gbImg.bMapSource is
        /// overwritten directly, and the picture box is not emptied before the new image is
        /// assigned.
        /// </summary>
        public bool Button_Previous_source()
        {
            if (!imageAbsoultePathList.getStatus())
            {
                f.setText("Display Search Image Fail!\nPlease specify search source!\n");
                return false;
            }
            data_Previous_Source();
            try
            {
                if (!File.Exists(theAbsoluete_Source.Trim()))
                {
                    f.appendText("File Does Not Exist: " + theAbsoluete_Source.Trim() + "!\n");
                    return false;
                }
                freshVideoSource();
                f.videoSource.setVideoFile(theAbsoluete_Source.Trim());
                if (!f.videoSource.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n" + f.videoSource.getMessage());
                    return false;
                }

                videoFilePointerSource = f.videoSource.getSeconds_Start();
                gbImg.bMapSource = f.videoSource.getBitmap(videoFilePointerSource);
                if (gbImg.bMapSource == null) return false;
                f.pictureBox2.Image = gbImg.bMapSource;
            }
            catch
            {
                f.appendText("Invalid image: " + theAbsoluete_Source + "\n");
                return false;
            }
            f.richTextBox1.Clear();
            printSource();
            return true;
        }
        #endregion

        #region video player button
        // video player
        public bool Button_StopKey()
        {
            // Stopping only clears f_timer1_Enabled, after the key viewer reports a loaded file. A
            // null f.videoKey lands in the catch, which replaces the rich text with the exception.
            try
            {
                if (!f.videoKey.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n");
                    return false;
                }
                f_timer1_Enabled = false;
            }
            catch (Exception e)
            {
                f.setText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Playback flags: timer1 for the key viewer, timer2 for the source viewer, timer3 for the
        /// results viewer. The Play and Stop methods change a flag only after that viewer reports a
        /// loaded file.
        /// </summary>
        internal bool f_timer1_Enabled = false;
        /// <summary>
        /// Sets the key flag. Unlike Button_StopKey, an exception here is appended to the rich text
        /// rather than replacing it.
        /// </summary>
        public bool Button_PlayKey()
        {
            try
            {
                if (!f.videoKey.getVideoFileStatus())
                {
                    f.setText("Video Selection Fail!\n");
                    return false;
                }
                f_timer1_Enabled = true;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Advances the key viewer by its step and shows the frame at the new second. If the
        /// pointer passes the clip length, it is pulled back by the whole seconds of that length.
        /// Example: length 10.5 s and step 2 take pointer 10 to 12, which exceeds 10.5, so it drops
        /// to 12 - 10 = 2. The status line replaces the rich text on each call.
        /// </summary>
        internal bool next_Key_Image()
        {
            try
            {
                if (!f.videoKey.getVideoFileStatus())
                {
                    f.appendText("Video Selection Fail!\n");
                    return false;
                }
                float step = f.videoKey.getSeconds_Step();
                videoFilePointerKey += step;
                if (videoFilePointerKey > f.videoKey.getNumberOfSeconds())
                    videoFilePointerKey -= (int)f.videoKey.getNumberOfSeconds();
                f.setText("" + "Time " + videoFilePointerKey + " second of " + f.videoKey.getNumberOfSeconds() + ", " + f.videoKey.getVideoFile() + "\n");

                gbImg.bMapKey = null;
                gbImg.bMapKey = f.videoKey.getBitmap(videoFilePointerKey);
                if (gbImg.bMapKey == null) return false;
                f.pictureBox1.Image = gbImg.bMapKey;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        internal bool f_timer2_Enabled = false;
        /// <summary>
        /// Clears the source flag once f.videoSource reports a loaded file.
        /// </summary>
        public bool Button_StopSource()
        {
            try
            {
                if (!f.videoSource.getVideoFileStatus())
                {
                    f.setText("Source Video Fail!\n");
                    return false;
                }
                f_timer2_Enabled = false;
            }
            catch (Exception e)
            {
                f.setText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        internal bool f_timer3_Enabled = false;
        /// <summary>
        /// Clears the results flag. The check and messages match the source version, but the test
        /// is on f.videoResults.
        /// </summary>
        public bool Button_StopResults()
        {
            try
            {
                if (!f.videoResults.getVideoFileStatus())
                {
                    f.setText("Source Video Fail!\n");
                    return false;
                }
                f_timer3_Enabled = false;
            }
            catch (Exception e)
            {
                f.setText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the source flag once f.videoSource reports a loaded file. Exceptions are appended,
        /// not used to replace the text.
        /// </summary>
        public bool Button_PlaySource()
        {
            try
            {
                if (!f.videoSource.getVideoFileStatus())
                {
                    f.setText("Source Video Fail!\n");
                    return false;
                }
                f_timer2_Enabled = true;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the results flag under the same check as Button_StopResults.
        /// </summary>
        public bool Button_PlayResults()
        {
            try
            {
                if (!f.videoResults.getVideoFileStatus())
                {
                    f.setText("Source Video Fail!\n");
                    return false;
                }
                f_timer3_Enabled = true;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same stepping and wrap as next_Key_Image, applied to the source viewer and pictureBox2.
        /// The step is read before the status check, so a null f.videoSource fails on that read and
        /// is reported through the catch.
        /// </summary>
        internal bool next_Source_Image()
        {
            try
            {
                float step = f.videoSource.getSeconds_Step();
                if (!f.videoSource.getVideoFileStatus())
                {
                    f.appendText("Video Source Selection Fail!\n");
                    return false;
                }
                videoFilePointerSource += step;
                if (videoFilePointerSource > f.videoSource.getNumberOfSeconds())
                    videoFilePointerSource -= (int)f.videoSource.getNumberOfSeconds();
                f.setText("" + "Time " + videoFilePointerSource + " second of " + f.videoSource.getNumberOfSeconds() + ", " + f.videoSource.getVideoFile() + "\n");

                gbImg.bMapSource = null;
                gbImg.bMapSource = f.videoSource.getBitmap(videoFilePointerSource);
                if (gbImg.bMapSource == null) return false;
                f.pictureBox2.Image = gbImg.bMapSource;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same stepping for the results viewer and pictureBox3. videoFilePointerResult is reset to
        /// the start second each time a Button_*_Results method loads a result.
        /// </summary>
        internal bool next_Result_Image()
        {
            
            try
            {
                float step = f.videoResults.getSeconds_Step();
                if (!f.videoResults.getVideoFileStatus())
                {
                    f.appendText("Video Result Selection Fail!\n");
                    return false;
                }
                videoFilePointerResult += step;
                if (videoFilePointerResult > f.videoResults.getNumberOfSeconds())
                    videoFilePointerResult -= (int)f.videoResults.getNumberOfSeconds();
                f.setText("" + "Time " + videoFilePointerResult + " second of " + f.videoResults.getNumberOfSeconds() + ", " + f.videoResults.getVideoFile() + ".\n");

                gbImg.bMapResult = null;
                gbImg.bMapResult = f.videoResults.getBitmap(videoFilePointerResult);
                if (gbImg.bMapResult == null) return false;
                f.pictureBox3.Image = gbImg.bMapResult;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            return true;
        }
        #endregion


        #region Signature
        /// <summary>
        /// Signature function
        /// </summary>
        public bool Button_SourceSignature() 
        {
            // Needs a source set, such as the one searachSource0 leaves with its cursor on the
            // first clip. The source library is emptied with clearSource first. Any failed add
            // returns at once, before anything is saved.
            if (imageAbsoultePath == null)
            {
                f.appendText("Source Directory Selection Fails!\nPlease select a Source Directory!\n");
                return false;
            }

            bool done = f.myLib.clearSource();
            if (!done)
            {
                f.appendText("Source library initiation fails!\n");
                return false;
            }
            // This assumes the cursor is on the first entry, as searachSource0 leaves it. Each
            // pass adds the clip currently loaded and then moves to the next one. A clip that
            // fails to load is passed over, so the clip loaded last is not added again.
            for (int i = 0; i < imageAbsoultePath.Length; i++)
            {
                GC.Collect();
                done = f.myLib.add_Source();
                if (!done)
                {
                    f.appendText("Source library addition fails!\n");
                    return false;
                }
                // Trace with clips A, B and C, where B fails to load. At i=0, A is added; Next
                // fails on B, so the while sets i=1 and loads C. The for loop then makes i=2 and C
                // is added. The final Next ends the loop whatever it returns, so A and C are each
                // added once.
                done = Button_Next_source();
                while (!done && ++i < imageAbsoultePath.Length) done = Button_Next_source();
            }

            // The library is saved under the data folder with the configured source file name, and
            // only after every clip has been added.
            done = f.myLib.sourceLib.backup(f.dataDir + f.gc.sourceFileName);
            if (!done)
            {
                f.appendText("Key Lib: Save to " + f.gc.keyFileName + " Fails!\n");
                return false;
            }
            if (canPrint)
            {
                f.setText("");
                f.myLib.sourceLib.print();
            }
            f.appendText("Save signatures to " + f.dataDir + f.gc.sourceFileName + "\n");

            return true;
        }

        /// <summary>
        /// Same walk as Button_SourceSignature, but each clip is added through add_Source_variation
        /// and no collection runs between clips. The save target and printing are the same.
        /// </summary>
        public bool Button_SourceSignature_variation()
        {
            if (imageAbsoultePath == null)
            {
                f.appendText("Source Directory Selection Fails!\nPlease select a Source Directory!\n");
                return false;
            }

            bool done = f.myLib.clearSource();
            if (!done)
            {
                f.appendText("Source library initiation fails!\n");
                return false;
            }
            for (int i = 0; i < imageAbsoultePath.Length; i++)
            {
                done = f.myLib.add_Source_variation();
                if (!done)
                {
                    f.appendText("Source library addition fails!\n");
                    return false;
                }
                done = Button_Next_source();
                while (!done && ++i < imageAbsoultePath.Length) done = Button_Next_source();
            }

            done = f.myLib.sourceLib.backup(f.dataDir + f.gc.sourceFileName);
            if (!done)
            {
                f.appendText("Key Lib: Save to " + f.gc.keyFileName + " Fails!\n");
                return false;
            }
            if (canPrint)
            {
                f.setText("");
                f.myLib.sourceLib.print();
            }
            f.appendText("Save signatures to " + f.dataDir + f.gc.sourceFileName + "\n");

            return true;
        }


        /// <summary>
        /// Empties the source library and adds one entry with add_Source, the call the full walk
        /// makes for the loaded clip. It saves to source_current.txt in the data folder rather than
        /// the configured source file, needs no source set, and prints the library whatever
        /// canPrint says.
        /// </summary>
        public bool Button_SourceSignature_current()
        {
            bool done = f.myLib.clearSource();
            if (!done)
            {
                f.appendText("Source library initiation fails!\n");
                return false;
            }

            done = f.myLib.add_Source();
            if (!done)
            {
                f.appendText("Source library addition fails!\n");
                return false;
            }

            done = f.myLib.sourceLib.backup(f.dataDir + "source_current.txt");
            if (!done)
            {
                f.appendText("Key Lib: Save to " + f.gc.keyFileName + " Fails!\n");
                return false;
            }

            f.setText("");
            f.myLib.sourceLib.print();
            f.appendText("Save signatures to " + f.dataDir + "source_current.txt\n");

            return true;
        }
        #endregion



        #region Neural

        /// <summary>
        /// Loads the eight output cursors from the output arrays. Call it after the arrays are
        /// assigned and before Button_First_Results. The arrays must have the same length, because
        /// the cursors are stepped together and only the path list's status is checked.
        /// </summary>
        internal void setListsOutput()
        {
            outputImageIDList.setList(outputImageID);
            outputImageNameList.setList(outputImageName);
            outputImagePathList.setList(outputImagePath);
            outputImageXList.setList(outputImageX);
            outputImageYList.setList(outputImageY);
            outputImageWList.setList(outputImageW);
            outputImageHList.setList(outputImageH);
            outputImageScoreList.setList(outputImageScore);
        }

        /// <summary>
        /// Moves every result cursor to the first entry and joins path and name into the full path.
        /// Nothing is inserted between the two, so the path value must end with a separator. Next
        /// and Previous below step the cursors the same way.
        /// </summary>
        private void data_First_Results()
        {
            theID_Result = outputImageIDList.getFirst();
            theName_Result = outputImageNameList.getFirst();
            thePath_Result = outputImagePathList.getFirst();
            theX_Result = outputImageXList.getFirst();
            theY_Result = outputImageYList.getFirst();
            theW_Result = outputImageWList.getFirst();
            theH_Result = outputImageHList.getFirst();
            theScore_Result = outputImageScoreList.getFirst();
            theAbsoluete_Result = thePath_Result + theName_Result;
        }

        private void data_Next_Results()
        {
            theID_Result = outputImageIDList.getNext();
            theName_Result = outputImageNameList.getNext();
            thePath_Result = outputImagePathList.getNext();
            theX_Result = outputImageXList.getNext();
            theY_Result = outputImageYList.getNext();
            theW_Result = outputImageWList.getNext();
            theH_Result = outputImageHList.getNext();
            theScore_Result = outputImageScoreList.getNext();
            theAbsoluete_Result = thePath_Result + theName_Result;
        }

        private void data_Previous_Results()
        {
            theID_Result = outputImageIDList.getPrevious();
            theName_Result = outputImageNameList.getPrevious();
            thePath_Result = outputImagePathList.getPrevious();
            theX_Result = outputImageXList.getPrevious();
            theY_Result = outputImageYList.getPrevious();
            theW_Result = outputImageWList.getPrevious();
            theH_Result = outputImageHList.getPrevious();
            theScore_Result = outputImageScoreList.getPrevious();
            theAbsoluete_Result = thePath_Result + theName_Result;
        }

        /// <summary>
        /// Rebuilds the results viewer with the argument "tmp2", keeping its start, end, step and
        /// image folder. f.videoResults must be non-null on entry.
        /// </summary>
        private void freshVideoResults()
        {
            float start = f.videoResults.getSeconds_Start();
            float end = f.videoResults.getSeconds_End();
            float step = f.videoResults.getSeconds_Step();
            string imagesDir = f.videoResults.getVideoToImagesDir();
            f.videoResults = null;
            GC.Collect();
            f.videoResults = new VideoInput80("tmp2");
            f.videoResults.setSeconds_Start(start);
            f.videoResults.setSeconds_End(end);
            f.videoResults.setSeconds_Step(step);
            f.videoResults.setVideoToImagesDir(imagesDir);
        }

        /// <summary>
        /// Moves to the first result, loads it into the results viewer, shows its start frame in
        /// pictureBox3, and prints its fields and score. The path cursor's status decides whether
        /// the method continues. A null outputImagePath only writes a message and the method goes
        /// on.
        /// </summary>
        public bool Button_First_Results(bool printNewLine)
        {
            if (!outputImagePathList.getStatus())
            {
                f.setText("No results available!\n");
                return false;
            }
            if (outputImagePath == null) f.setText("No results available!\n");
            data_First_Results();
            
            try
            {
                if (!File.Exists(theAbsoluete_Result.Trim()))
                {
                    f.appendText("File Does Not Exist: " + theAbsoluete_Result.Trim() + "!\n");
                    return false;
                }
                freshVideoResults();
                f.videoResults.setVideoFile(theAbsoluete_Result.Trim());
                if (!f.videoResults.getVideoFileStatus())
                {
                    f.setText("Results Selection Fail!\n" + f.videoResults.getMessage());
                    return false;
                }

                videoFilePointerResult = f.videoResults.getSeconds_Start();
                gbImg.bMapResult = f.videoResults.getBitmap(videoFilePointerResult);
                if (gbImg.bMapResult == null) return false;
                f.pictureBox3.Image = gbImg.bMapResult;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            if (printNewLine) f.setText("");
            printResult();
             f.appendText("Score: " + theScore_Result + "\n");
            return true;
        }

        /// <summary>
        /// Steps the result cursors forward before loading, so a result that fails to load is still
        /// passed over. Unlike Button_Next_source, the rich text is cleared only when printNewLine
        /// is true.
        /// </summary>
        public bool Button_Next_Results(bool printNewLine)
        {
            if (!outputImagePathList.getStatus())
            {
                f.setText("No results available!\n");
                return false;
            }
            if (outputImagePath == null) f.setText("No results available!\n");
            data_Next_Results();
            
            try
            {
                if (!File.Exists(theAbsoluete_Result.Trim()))
                {
                    f.appendText("File Does Not Exist: " + theAbsoluete_Result.Trim() + "!\n");
                    return false;
                }
                freshVideoResults();
                f.videoResults.setVideoFile(theAbsoluete_Result.Trim());
                if (!f.videoResults.getVideoFileStatus())
                {
                    f.setText("Results Selection Fail!\n" + f.videoResults.getMessage());
                    return false;
                }

                videoFilePointerResult = f.videoResults.getSeconds_Start();
                gbImg.bMapResult = f.videoResults.getBitmap(videoFilePointerResult);
                if (gbImg.bMapResult == null) return false; 
                f.pictureBox3.Image = gbImg.bMapResult;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            if (printNewLine) f.setText("");
            printResult();
            f.appendText("Score: " + theScore_Result + "\n");
            return true;
        }

        /// <summary>
        /// Steps the result cursors back, then loads, shows and prints the result the same way as
        /// Button_Next_Results.
        /// </summary>
        public bool Button_Previous_Results(bool printNewLine)
        {
            if (!outputImagePathList.getStatus())
            {
                f.setText("No results available!\n");
                return false;
            }
            if (outputImagePath == null) f.setText("No results available!\n");
            data_Previous_Results();
            try
            {
                if (!File.Exists(theAbsoluete_Result.Trim()))
                {
                    f.appendText("File Does Not Exist: " + theAbsoluete_Result.Trim() + "!\n");
                    return false;
                }
                freshVideoResults();
                f.videoResults.setVideoFile(theAbsoluete_Result.Trim());
                if (!f.videoResults.getVideoFileStatus())
                {
                    f.setText("Results Selection Fail!\n" + f.videoResults.getMessage());
                    return false;
                }

                videoFilePointerResult = f.videoResults.getSeconds_Start();
                gbImg.bMapResult = f.videoResults.getBitmap(videoFilePointerResult);
                if (gbImg.bMapResult == null) return false; 
                f.pictureBox3.Image = gbImg.bMapResult;
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
                return false;
            }
            if (printNewLine) f.setText("");
            printResult();
            f.appendText("Score: " + theScore_Result + "\n");
            return true;
        }
        #endregion
    }
}
