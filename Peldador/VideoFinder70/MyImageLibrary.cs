/*
 * Builds image-signature libraries from video frames, one for a key clip and one for a search
 * source, using the owning form's video readers, preprocessing and signature API. Each add method
 * samples frame times from a video and scales each bitmap to a square of gc.normalizedW pixels. It
 * computes a signature into the shared f.mainMenuToAPI.script.imageSignature, stamps it with a
 * directory, file name and ID, and appends it to keyLib or sourceLib. Key builds clear keyLib
 * first, keep the signatures in myKeyList and save keyLib to disk; loadKey rebuilds myKeyList from
 * a saved key library. Every method logs to the form and returns false on the first failure or
 * caught exception.
 */
using System;

namespace Peldador.VideoFinder70 {
    /// <summary>
    /// Holds the working state of one frame-sampling run. bTemp and bTempInitial carry the current
    /// frame between the loop bodies and signature_Key_Signature, so runs on one instance must not
    /// overlap.
    /// </summary>
    public class MyImageLibrary {
        /// <summary>
        /// Owning form; all logging, video access, settings (dataDir, gc) and the signature API are
        /// reached through it.
        /// </summary>
        private Peldador.VideoFinder70.Form1 f;
        /// <summary>
        /// Multiplier on the frame step in add_Key() and add_Key_variation, so the loop samples
        /// every keySpeedUp-th step; with 2 it takes every second step.
        /// </summary>
        internal int keySpeedUp = 2;
        internal Peldador.TransApplet70.ImageLibrary70.ImageLibrary keyLib;
        internal Peldador.TransApplet70.ImageLibrary70.ImageLibrary sourceLib;
        private Peldador.TransApplet70.ImageSignature70.ImageSignature mySig;
        /// <summary>
        /// Signatures gathered by the key builds or rebuilt by loadKey; only the first N_myKeyList
        /// entries are filled.
        /// </summary>
        internal Peldador.TransApplet70.ImageSignature70.ImageSignature[] myKeyList;
        internal int N_myKeyList;
        internal Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70 ipp80;
        /// <summary>
        /// Gates the extra per-frame path/ID logging and the final keyLib.print(); it is only read
        /// here, so it keeps its default of false unless set elsewhere in the class.
        /// </summary>
        private bool canPrint;
        /// <summary>
        /// Full-size frame as decoded from the video; it is handed to a picture box, which then
        /// owns it until the next frame replaces and disposes it.
        /// </summary>
        private System.Drawing.Bitmap bTempInitial;
        /// <summary>
        /// Frame resized to normalizedW by normalizedW; this is the image that signatures are
        /// computed from, including by signature_Key_Signature.
        /// </summary>
        private System.Drawing.Bitmap bTemp;
        /// <summary>
        /// Both libraries and the preprocessor are given the form's rich text box, which is the
        /// same box the methods below write their progress to.
        /// </summary>
        public MyImageLibrary(Peldador.VideoFinder70.Form1 f1) {
            this.f=f1;
            keyLib=new Peldador.TransApplet70.ImageLibrary70.ImageLibrary(f.richTextBox1);
            sourceLib=new Peldador.TransApplet70.ImageLibrary70.ImageLibrary(f.richTextBox1);
            ipp80=
                new Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70(
                f.richTextBox1);
        }
        /// <summary>
        /// Reloads the key library from dataDir plus key0.txt and then empties keyLib. The return
        /// value only reports whether that file exists; the load and the clear run even when it is
        /// missing, so a false result still leaves keyLib cleared.
        /// </summary>
        internal bool clearKey() {
            bool success=true;
            success=System.IO.File.Exists(f.dataDir+"key0.txt");
            f.appendText("Load: "+f.dataDir+"key0.txt\n");
            if(success==false) {
                f.appendText("File Not Found: "+f.dataDir+"key0.txt\n");
            }
            // The load goes through the API object, while the clear acts on f.myLib.keyLib. The
            // clear therefore reaches whichever MyImageLibrary the form currently holds.
            f.mainMenuToAPI.library_loadLibKey(f.dataDir+"key0.txt");
            f.myLib.keyLib.clear();
            return success;
        }
        /// <summary>
        /// Same sequence as clearKey but for the source library. It also reads key0.txt and returns
        /// only whether that file exists.
        /// </summary>
        internal bool clearSource() {
            bool success=true;
            success=System.IO.File.Exists(f.dataDir+"key0.txt");
            f.appendText("Load: "+f.dataDir+"key0.txt\n");
            if(success==false) {
                f.appendText("File Not Found: "+f.dataDir+"key0.txt\n");
            }
            f.mainMenuToAPI.library_loadLibSource(f.dataDir+"key0.txt");
            f.myLib.sourceLib.clear();
            return success;
        }
        /// <summary>
        /// Samples the key clip at Nsteps evenly spaced times across its rounded length. Example:
        /// 10.3 s and Nsteps 5 give stepNI 10, newStep 2.0 and an array of (int)(10.3/2+1)=6. t
        /// then runs 0,2,4,6,8,10, which is six frames. IDs use the 1-based frame counter.
        /// </summary>
        internal bool add_Key(int Nsteps) {
            bool success=true;
            // Rejecting zero here keeps the later division by Nsteps from producing an infinite
            // step.
            if(Nsteps==0) {
                f.appendText("Step = 0!\n");
                return false;
            }
            try {
                if(f.videoKey.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Key Video Clip!\n");
                    return false;
                }
                // The key library is cleared before any frame is added, so a run that fails
                // part-way leaves keyLib holding only the frames added so far.
                success=clearKey();
                if(success==false) {
                    f.appendText("Key Library Fails!\n");
                    return false;
                }
                f.videoKey.getSeconds_Step();
                float stepN=f.videoKey.getNumberOfSeconds();
                // Rounds the clip length to whole seconds before dividing; the loop's upper bound
                // is still the unrounded stepN.
                int stepNI=(int)(stepN+.5f);
                float newStep=(float)stepNI/Nsteps;
                // Sizes myKeyList from the unrounded length over the new step, plus one for t=0.
                int newStepN=(int)(stepN/newStep+1);
                myKeyList=
                    new Peldador.TransApplet70.ImageSignature70.
                    ImageSignature[newStepN];
                N_myKeyList=0;
                int i=0;
                // Each pass decodes one frame, scales it, computes its signature, labels it and
                // adds it to keyLib. Any null frame or failed call returns false at once.
                for(float t=0;t<stepN;t+=newStep) { // for each key second
                    f.Refresh();
                    // Dropping both frame references before GC.Collect makes the previous scaled
                    // frame unreachable before the next one is decoded. The previous full-size
                    // frame stays alive while the picture box still shows it.
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    // Incremented before use, so the first ID number is 000001.
                    i++;
                    f.setStatus2(""+t);
                    f.setText
                        ("Time "
                        +t
                        +" of "
                        +stepN
                        +" seconds, "
                        +f.videoKey.getVideoFile()
                        +"\n");
                    // Refreshing the form and the text box lets progress appear while this loop
                    // runs on the calling thread.
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoKey.getBitmap(t);
                    if(bTempInitial==null) {
                        f.setText("Null image in add_Key! \n");
                        return false;
                    }
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    // Disposes the bitmap shown from the previous pass, or whatever image the box
                    // held before the run. If the box has no image this throws, and the catch
                    // below turns that into a false return.
                    f.pictureBox1.Image.Dispose();
                    f.pictureBox1.Image=bTempInitial;
                    // The API call stores its result in script.imageSignature, which the lines
                    // below label and add. The four zeros are passed through unchanged.
                    success=
                        f.mainMenuToAPI.signature_Key_Signature(bTemp,0,0,
                        0,0);
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    string fileLong=f.videoKey.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    // ID is the API's ID for the video file name, an underscore, and the
                    // zero-padded frame counter; for example the third frame gets suffix _000003.
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(i);
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    // The ID, name and path are written onto the shared script.imageSignature
                    // before it is added. Each signature therefore carries the values set in its
                    // own pass.
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(
                        fileDir);
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    success=keyLib.addSignature(mySig);
                    // myKeyList keeps the same reference that was added to keyLib. The entry is
                    // stored before the success check, so a rejected signature is still counted in
                    // N_myKeyList.
                    myKeyList[N_myKeyList]=mySig;
                    N_myKeyList++;
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                }
                // Saved only after every frame succeeded, because each failure above returns
                // before reaching this line.
                success=keyLib.backup(f.dataDir+f.gc.keyFileName);
                if(success==false) {
                    f.appendText("Key Lib: Save to "
                        +f.gc.keyFileName
                        +" Fails!\n");
                    return false;
                }
                // Clears the per-frame progress text so that only the save message remains.
                f.setText("");
                if(canPrint) {
                    keyLib.print();
                }
                f.appendText("Save signatures to "
                    +f.dataDir
                    +f.gc.keyFileName
                    +"\n");
            } catch(Exception e) {
                f.appendText(e+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Key build whose frame count and step come from FingerprintSetting for the clip length,
        /// with signatures made by this class's signature_Key_Signature from bTemp. IDs are built
        /// from the frame time instead of a counter.
        /// </summary>
        internal bool add_Key_new() {
            bool success=true;
            try {
                if(f.videoKey.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Key Video Clip!\n");
                    return false;
                }
                success=clearKey();
                if(success==false) {
                    f.appendText("Key Library Fails!\n");
                    return false;
                }

                FingerprintSetting setting=new FingerprintSetting();
                // FingerprintSetting rejects some clip lengths; the rejected length is logged and
                // the build stops before any frame is read.
                success=setting.setVideoLengthInSecond(
                    f.videoKey.getNumberOfSeconds());
                if(success==false) {
                    f.appendText("Video Length (sec) = "+f.videoKey.getNumberOfSeconds()
                        +"!\n");
                    return false;
                }
                setting.getVideoFingerprintStart();
                float stepN=setting.getVideoFingerprintN();

                float step=setting.getVideoFingerprintStep();

                // myKeyList is sized from the setting's count before that count is capped below.
                int newStepN=(int)stepN;
                // Caps the loop bound with getNewNumberOfFrames. Example: a count of 5000 sizes
                // the array to 5000 but sets the loop bound to 2200.
                stepN=(int)getNewNumberOfFrames(stepN);

                myKeyList=
                    new Peldador.TransApplet70.ImageSignature70.
                    ImageSignature[newStepN];
                N_myKeyList=0;
                int i=0;
                // t advances by the setting's step up to the capped bound, and t itself becomes
                // the frame time passed to getBitmap.
                for(float t=0;t<stepN;t+=step) { // for each key second
                    f.Refresh();
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    i++;
                    f.setStatus2(""+t);
                    f.setText
                        ("Time "
                        +t
                        +" of "
                        +stepN
                        +" seconds, "
                        +f.videoKey.getVideoFile()
                        +"\n");
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoKey.getBitmap(t);
                    if(bTempInitial==null) {
                        f.setText("Null image in add_Key! \n");
                        return false;
                    }
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    f.pictureBox1.Image.Dispose();
                    // bTemp must be set before the next call, since signature_Key_Signature reads
                    // that field rather than taking a parameter.
                    f.pictureBox1.Image=bTempInitial;

                    // new signature generation
                    success=signature_Key_Signature();
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    string fileLong=f.videoKey.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(t); // t means time not really ID
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(
                        fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(
                        fileDir);
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    success=keyLib.addSignature(mySig);
                    // The entry is stored before the success check, as in the other key builds.
                    myKeyList[N_myKeyList]=mySig;
                    N_myKeyList++;
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                }

                // backup
                success=keyLib.backup(f.dataDir+f.gc.keyFileName);
                if(success==false) {
                    f.appendText("Key Lib: Save to "
                        +f.gc.keyFileName
                        +" Fails!\n");
                    return false;
                }
                f.setText("");
                if(canPrint) {
                    keyLib.print();
                }
                f.appendText("Save signatures to "
                    +f.dataDir
                    +f.gc.keyFileName
                    +"\n");
            } catch(Exception e) {
                f.appendText(e+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Samples the key clip from 0 to its length using the video's own step times keySpeedUp.
        /// Example: step 0.5, length 10 and keySpeedUp 2 size the array to 21. t then runs
        /// 0,1,...,9, so ten frames are read.
        /// </summary>
        internal bool add_Key() {
            bool success=true;
            try {
                if(f.videoKey.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Key Video Clip!\n");
                    return false;
                }
                success=clearKey();
                if(success==false) {
                    f.appendText("Key Library Fails!\n");
                    return false;
                }
                f.videoKey.getSeconds_Step();
                // The step comes from the video reader's settings, so it must be configured on
                // f.videoKey before this is called.
                float step=f.videoKey.getSeconds_Step();
                float stepN=f.videoKey.getNumberOfSeconds();
                // The array size ignores keySpeedUp, so it has room for the finer step and ends up
                // only partly filled when keySpeedUp is above 1.
                int newStepN=(int)(stepN/step+1);
                myKeyList=
                    new Peldador.TransApplet70.ImageSignature70.
                    ImageSignature[newStepN];
                N_myKeyList=0;

                int i=0;
                // keySpeedUp widens each advance, so fewer frames are sampled than the array was
                // sized for.
                for(float t=0;t<stepN;t+=step*keySpeedUp) { // for each key second
                    f.Refresh();
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    i++;
                    f.setStatus2(""+t);
                    f.setText
                        ("Time "
                        +t
                        +" of "
                        +stepN
                        +" seconds, "
                        +f.videoKey.getVideoFile()
                        +"\n");
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoKey.getBitmap(t);
                    if(bTempInitial==null) {
                        f.setText("Null image in add_Key! \n");
                        return false;
                    }
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    f.pictureBox1.Image.Dispose();
                    f.pictureBox1.Image=bTempInitial;
                    success=
                        f.mainMenuToAPI.signature_Key_Signature(bTemp,
                            0,0,0,0);
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    string fileLong=f.videoKey.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(t); // t means time not really ID
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(
                        fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(
                        fileDir);
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    success=keyLib.addSignature(mySig);
                    myKeyList[N_myKeyList]=mySig;
                    N_myKeyList++;
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                }
                success=keyLib.backup(f.dataDir+f.gc.keyFileName);
                if(success==false) {
                    f.appendText("Key Lib: Save to "
                        +f.gc.keyFileName
                        +" Fails!\n");
                    return false;
                }
                f.setText("");
                if(canPrint) {
                    keyLib.print();
                }
                f.appendText("Save signatures to "
                    +f.dataDir
                    +f.gc.keyFileName
                    +"\n");
            } catch(Exception e) {
                f.appendText(e+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like add_Key() but restricted to the start and end seconds configured on f.videoKey.
        /// Example: start 2, end 10, step 1 and keySpeedUp 2 size the array to 11 and read frames
        /// at 2, 4, 6 and 8.
        /// </summary>
        internal bool add_Key_variation() {
            bool success=true;
            try {
                if(f.videoKey.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Key Video Clip!\n");
                    return false;
                }
                success=clearKey();
                if(success==false) {
                    f.appendText("Key Library Fails!\n");
                    return false;
                }
                float start=f.videoKey.getSeconds_Start();
                float step=f.videoKey.getSeconds_Step();
                float end=f.videoKey.getSeconds_End();
                // Sized from end rather than end minus start, so the array is larger than the
                // sampled range needs when start is above zero.
                int newStepN=(int)(end/step+1);
                myKeyList=
                    new Peldador.TransApplet70.ImageSignature70.ImageSignature[newStepN];
                N_myKeyList=0;
                int i=0;
                // The loop stops before end, so a frame at exactly end is never read.
                for(float t=start;t<end;t+=step*keySpeedUp) { // for each key second
                    f.Refresh();
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    i++;
                    f.setStatus2(""+t);
                    f.setText
                        ("Time "
                        +t
                        +" of "
                        +end
                        +" seconds\n");
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoKey.getBitmap(t);
                    if(bTempInitial==null) {
                        f.setText("Null Image in add_Key_variation!\n");
                        return false;
                    }
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    f.pictureBox1.Image.Dispose();
                    f.pictureBox1.Image=bTempInitial;
                    success=
                        f.mainMenuToAPI.signature_Key_Signature(bTemp,0,
                        0,0,0);
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    string fileLong=f.videoKey.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(i);
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(fileDir);
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    success=keyLib.addSignature(mySig);
                    myKeyList[N_myKeyList]=mySig;
                    N_myKeyList++;
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                }
                success=keyLib.backup(f.dataDir+f.gc.keyFileName);
                if(success==false) {
                    f.appendText("Key Lib: Save to "
                        +f.gc.keyFileName
                        +" Fails!\n");
                    return false;
                }
                f.setText("");
                if(canPrint) {
                    keyLib.print();
                }
                f.appendText("Save signatures to "
                    +f.dataDir
                    +f.gc.keyFileName
                    +"\n");
            } catch(Exception e) {
                f.appendText(e+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reloads the saved key library from dataDir plus key.txt and rebuilds myKeyList from its
        /// templates. An empty or missing list, or any null item, ends with false.
        /// </summary>
        internal bool loadKey() {
            try {
                bool success=
                    f.mainMenuToAPI.library_loadLibKey(f.dataDir
                        +"key.txt");
                if(success==false) {
                    f.appendText("Please create key signatures!\n");
                    return false;
                }
                Peldador.TransApplet70.ImageLibrary70.SignatureList keyList=
                    keyLib.getList();
                if(keyList==null) {
                    f.appendText("Key Image Library fails! \n");
                    return false;
                }
                // The count from the list sets both N_myKeyList and the array size, and the loop
                // below fills exactly that many entries.
                N_myKeyList=keyList.getN();
                if(N_myKeyList==0) {
                    f.appendText("Key Image Library empty! \n");
                    return false;
                }
                myKeyList=
                    new Peldador.TransApplet70.ImageSignature70.ImageSignature[N_myKeyList];
                f.appendText("Number of key signatures = "
                    +N_myKeyList
                    +"\n");
                Peldador.TransApplet70.ImageLibrary70.abmBioLayerBioTemplate
                    abmBLBT;
                int d=0;
                // The first item's directory and file name are passed to f.gui.Button_Key. Its
                // result is only logged, so a missing file does not stop the load.
                keyList.Reset();
                abmBLBT=keyList.CurrentItem();
                success=f.gui.Button_Key(abmBLBT.getDir()+abmBLBT.getFileName());
                if(success==true) {
                    f.appendText("API Loading File:  "
                        +abmBLBT.getDir()
                        +abmBLBT.getFileName()
                        +"\n");
                } else {
                    f.appendText("API File Not Found:  "
                        +abmBLBT.getDir()
                        +abmBLBT.getFileName()
                        +"\n");
                }
                // The list is not reset again after the first item was read, so the loop starts
                // from that same first item and copies every template.
                while(!keyList.EndOfList()) {
                    myKeyList[d]=
                    new Peldador.TransApplet70.ImageSignature70.ImageSignature();
                    abmBLBT=keyList.CurrentItem();
                    if(abmBLBT==null) {
                        f.appendText("Key Image Signature fails! \n");
                        return false;
                    }
                    // Copies getM() integer values from the template one at a time into a fresh
                    // array, which becomes this entry's signature.
                    int[] signature=new int[abmBLBT.getM()];
                    for(int d2=0; d2<signature.Length; d2++) {
                        signature[d2]=abmBLBT.get(d2);
                    }
                    myKeyList[d].setSignature(signature);
                    myKeyList[d].setImagePath(abmBLBT.getDir());
                    myKeyList[d]
                        .setImageName(abmBLBT.getFileName());
                    myKeyList[d].setID(abmBLBT.getID());
                    myKeyList[d].setImageX(abmBLBT.getImageX());
                    myKeyList[d].setImageY(abmBLBT.getImageY());
                    myKeyList[d].setImageW(abmBLBT.getImageW());
                    myKeyList[d].setImageH(abmBLBT.getImageH());
                    // Each rebuilt signature is marked with status 1.
                    myKeyList[d].setStatus(1);
                    keyList.Advance();
                    d++;
                }
                f.appendText("Key signatures loading Completed!\n");
            } catch(Exception e) {
                f.appendText(e+"Key signatures loading fails!\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Samples the source video at Nsteps equal steps over its length and adds each signature
        /// to sourceLib. Example: 60 seconds and Nsteps 10 give step 6, so frames are read at
        /// t=0,6,...,54. sourceLib is neither cleared nor saved here.
        /// </summary>
        internal bool add_Source(int Nsteps) {
            bool success=true;
            // Returning before the division keeps totalSec/Nsteps from producing an infinite step.
            if(Nsteps==0) {
                f.appendText("Step = 0!\n");
                return false;
            }
            try {
                if(f.videoSource.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Search Folder!\n");
                    return false;
                }
                f.videoSource.getSeconds_Start();
                float totalSec=f.videoSource.getNumberOfSeconds();
                float step=totalSec/Nsteps;
                int i=0;
                for(float t=0;t<totalSec;t+=step) { //For each second
                    f.Refresh();
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    i++;
                    f.setStatus2(""+t);
                    f.setText("Time "
                        +t
                        +" of "
                        +totalSec
                        +" seconds.\n");
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoSource.getBitmap(t);
                    if(bTempInitial==null) {
                        f.setText("Null Image in add_Source!\n");
                        return false;
                    }
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    f.pictureBox2.Image.Dispose();
                    // The source frame is shown in the second picture box; as with the key builds,
                    // its previous image is disposed first.
                    f.pictureBox2.Image=bTempInitial;
                    success=f.mainMenuToAPI.signature_Key_Signature(bTemp,0,0,
                    0,0);
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    string fileLong=f.videoSource.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(i);
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(fileDir);
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    // Source signatures are not kept in any list; sourceLib is their only holder.
                    success=sourceLib.addSignature(mySig);
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                }
            } catch(Exception e) {
                f.appendText(e+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Raises a step to a minimum that grows with the frame count, and never lowers it.
        /// Example: 5000 frames with step 1 returns 3, and with step 4 returns 4. Counts under 2000
        /// keep the step, and 14000 or more enforce at least 8.
        /// </summary>
        private float getNewStep(float oldStep,float NumberOfFrames) {
            if(NumberOfFrames<2000) {
                return oldStep;
            } else if(NumberOfFrames<4000) {
                if(oldStep<2) {
                    return 2;
                } else {
                    return oldStep;
                }
            } else if(NumberOfFrames<6000) {
                if(oldStep<3) {
                    return 3;
                } else {
                    return oldStep;
                }
            } else if(NumberOfFrames<8000) {
                if(oldStep<4) {
                    return 4;
                } else {
                    return oldStep;
                }
            } else if(NumberOfFrames<10000) {
                if(oldStep<5) {
                    return 5;
                } else {
                    return oldStep;
                }
            } else if(NumberOfFrames<12000) {
                if(oldStep<6) {
                    return 6;
                } else {
                    return oldStep;
                }
            } else if(NumberOfFrames<14000) {
                if(oldStep<7) {
                    return 7;
                } else {
                    return oldStep;
                }
            } else {
                if(oldStep<8) {
                    return 8;
                } else {
                    return oldStep;
                }
            }
        }

        /// <summary>
        /// Caps a frame count in bands of 2000. Below 2000 it is returned as is, 2000 to 3999 gives
        /// 2000, and each later band adds 200 up to 3000. Example: 5000 gives 2200, and 20000 gives
        /// 3000.
        /// </summary>
        private float getNewNumberOfFrames(float NumberOfFrames) {
            if(NumberOfFrames<2000) {
                return NumberOfFrames;
            } else if(NumberOfFrames<4000) {
                return 2000;
            } else if(NumberOfFrames<6000) {
                return 2200;
            } else if(NumberOfFrames<8000) {
                return 2400;
            } else if(NumberOfFrames<10000) {
                return 2600;
            } else if(NumberOfFrames<12000) {
                return 2800;
            } else if(NumberOfFrames<14000) {
                return 3000;
            } else {
                return 3000;
            }
        }

        /// <summary>
        /// Samples the whole source video at the video reader's own step and labels each frame by
        /// its time. Signatures are made by signature_Key_Signature from bTemp and appended to
        /// sourceLib.
        /// </summary>
        internal bool add_Source() {
            bool success=true;
            try {
                if(f.videoSource.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Search Folder!\n");
                    return false;
                }
                f.videoSource.getSeconds_Start();
                float step=f.videoSource.getSeconds_Step();
                float stepN=f.videoSource.getNumberOfSeconds();

                int counter=0;
                // Controls the reload block below; in this method it is only ever set to false.
                bool abnormalData=false;
                for(float t=0;t<stepN;t+=step) { //For each second
                    f.setStatus2(""+t);
                    f.setText("Time "
                        +t
                        +" of "
                        +stepN
                        +" seconds, "
                        +f.videoSource.getVideoFile()
                        +"\n");
                    f.Refresh();
                    counter++;
                    // True on the 99th, 199th and later passes, which is where the reload can
                    // happen when abnormalData is set.
                    if((counter%100)==99) {
                        if(abnormalData) {
                            // Captures the current reader's range, step and image directory so the
                            // new reader can be set up identically before it reopens the source
                            // file.
                            float start=f.videoSource.getSeconds_Start();
                            float end=f.videoSource.getSeconds_End();
                            float step2=f.videoSource.getSeconds_Step();
                            string dir=f.videoSource
                                .getVideoToImagesDir();
                            f.videoSource=null;
                            System.GC.Collect();
                            f.videoSource=
                                new Peldador.TransApplet80.VideoInput80.VideoInput80(
                                "tmp1");
                            f.videoSource.setSeconds_Start(start);
                            f.videoSource.setSeconds_End(end);
                            f.videoSource.setSeconds_Step(step2);
                            f.videoSource.setVideoToImagesDir(dir);
                            // The replacement reader reopens the file named in
                            // f.gui.theAbsoluete_Source, so that name must still hold the current
                            // source path.
                            f.videoSource
                                .setVideoFile(f.gui.theAbsoluete_Source.Trim());
                            f.setStatus2(""+t);
                            f.setText("Reload: Time "
                                +t
                                +" of "
                                +stepN
                                +" seconds, "
                                +f.videoSource.getVideoFile()
                                +"\n");
                        }
                    }
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoSource.getBitmap(t);
                    if(bTempInitial==null) {
                        // On a null frame the time and file are logged before the run stops, so
                        // the failure point can be found.
                        f.setText
                        ("Null Image in add_Source at this point:!\n");
                        f.setStatus2(""+t);
                        f.appendText("Time "
                            +t
                            +" of "
                            +stepN
                            +" seconds, "
                            +f.videoSource.getVideoFile()
                            +"\n");
                        return false;
                    }
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    // Signature Generation
                    success=signature_Key_Signature();
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    f.pictureBox2.Image.Dispose();
                    // The box is set to null between the dispose and the new assignment, so it
                    // never holds the disposed bitmap while the new one is set.
                    f.pictureBox2.Image=null;
                    f.pictureBox2.Image=bTempInitial;
                    string fileLong=f.videoSource.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(t); // t means time not really ID
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(
                        fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(
                        fileDir);
                    mySig=null;
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    success=sourceLib.addSignature(mySig);
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                    // Drops the frame references at the end of each pass as well as at the start,
                    // and then collects again.
                    bTempInitial=null;
                    bTemp=null;
                    System.GC.Collect();
                    System.GC.Collect();
                }
            } catch(Exception e) {
                f.appendText(e+"\n");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Computes a signature for the current bTemp and stores it in script.imageSignature;
        /// callers must set bTemp first. It returns false when bTemp is null or when the filter
        /// returns null.
        /// </summary>
        public bool signature_Key_Signature() {
            if(bTemp==null) {
                f.appendText("Please enter a valid Key!\n");
                return false;
            }
            f.mainMenuToAPI.script.imageSignature=null;
            f.mainMenuToAPI.script.imageSignature=
                f.mainMenuToAPI.script.signatureFilter.getSignature(bTemp,
                "path","name","ID",0,0,0,0);
            if(f.mainMenuToAPI.script.imageSignature==null) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Puts a new signature of 350 zeros with status 1 into script.imageSignature, without
        /// reading bTemp's pixels. bTemp must still be non-null for this to succeed.
        /// </summary>
        public bool signature_Key_Signature_test() {
            if(bTemp==null) {
                f.appendText("Please enter a valid Key!\n");
                return false;
            }
            f.mainMenuToAPI.script.imageSignature=
                new Peldador.TransApplet70.ImageSignature70.ImageSignature();
            f.mainMenuToAPI.script.imageSignature.setStatus(1);
            int[] newSignatureToBeAdded=new int[350];
            for(int i=0; i<newSignatureToBeAdded.Length; i++) {
                newSignatureToBeAdded[i]=0;
            }
            f.mainMenuToAPI.script.imageSignature.setSignature(newSignatureToBeAdded);
            // The object was created just above, so this check never finds null; the method
            // returns true once bTemp is set.
            if(f.mainMenuToAPI.script.imageSignature==null) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Samples the source between the reader's configured start and end at its step. IDs use a
        /// counter from 000001, and every signature goes into sourceLib.
        /// </summary>
        internal bool add_Source_variation() {
            bool success=true;
            try {
                if(f.videoSource.getVideoFileStatus()==false) {
                    f.appendText("Please Select A Search Folder!\n");
                    return false;
                }
                float start=f.videoSource.getSeconds_Start();
                float step=f.videoSource.getSeconds_Step();
                float end=f.videoSource.getSeconds_End();
                int i=0;
                // Unlike the key variation, the step here is not multiplied by keySpeedUp.
                for(float t=start;t<end;t+=step) {
                    f.Refresh();
                    this.bTempInitial=null;
                    this.bTemp=null;
                    System.GC.Collect();
                    i++;
                    f.setStatus2(""+t);
                    f.setText("Time "
                        +t
                        +" of "
                        +end
                        +" seconds.\n");
                    f.richTextBox1.Refresh();
                    bTempInitial=f.videoSource.getBitmap(t);
                    if(bTempInitial==null) {
                        f.setText("Null Image in add_Source!\n");
                        return false;
                    }
                    // The previous source frame is disposed before resizing; the new frame is
                    // assigned to the box just after.
                    f.pictureBox2.Image.Dispose();
                    bTemp=ipp80.getImageInPixelSize(bTempInitial,
                    f.gc.normalizedW,f.gc.normalizedW);
                    f.pictureBox2.Image=bTempInitial;
                    success=f.mainMenuToAPI.signature_Key_Signature(bTemp,0,0,
                    0,0);
                    if(success==false) {
                        f.appendText("Key Signature Fails!\n");
                        return false;
                    }
                    string fileLong=f.videoSource.getVideoFile();
                    string fileDir=f.mainMenuToAPI.h70.getDirectory(fileLong);
                    string fileShort=f.mainMenuToAPI.h70.getFileName(fileLong);
                    string id=f.mainMenuToAPI.h70.getIDFromFileName(fileShort)
                        +"_"
                        +getIDNumber(i);
                    if(canPrint) {
                        f.appendText(fileDir
                            +"\n"
                            +id
                            +"\n"
                            +fileShort
                            +"\n");
                    }
                    f.mainMenuToAPI.script.imageSignature.setID(id);
                    f.mainMenuToAPI.script.imageSignature.setImageName(
                        fileShort);
                    f.mainMenuToAPI.script.imageSignature.setImagePath(
                        fileDir);
                    mySig=f.mainMenuToAPI.script.imageSignature;
                    success=sourceLib.addSignature(mySig);
                    if(success==false) {
                        f.appendText("Adding Signature Fails!\n");
                        return false;
                    }
                }
            } catch(Exception e) {
                f.appendText(e+""+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Left-pads with zeros to six digits. For example 7 gives 000007 and 1234 gives 001234,
        /// while values of 100000 and above are returned unpadded. Negative values fall into the
        /// first branch, giving for example 00000-3.
        /// </summary>
        private String getIDNumber(int i) {
            if(i<10) {
                return "00000"+i;
            } else if(i<100) {
                return "0000"+i;
            } else if(i<1000) {
                return "000"+i;
            } else if(i<10000) {
                return "00"+i;
            } else if(i<100000) {
                return "0"+i;
            } else {
                return ""+i;
            }
        }

        /// <summary>
        /// Formats a time as six zero-padded whole seconds, an underscore and two digits of
        /// truncated hundredths. For example 7.25 gives 000007_25 and 4.0625 gives 000004_06.
        /// </summary>
        private String getIDNumber(float seconds) {
            int fInt=(int)seconds;
            // The fraction is truncated, not rounded, so times whose fraction is not exact in a
            // float can lose a hundredth.
            int hundredths=(int)(100*(seconds-fInt));
            string id="";
            if(fInt<10) {
                id="00000"+fInt;
            } else if(fInt<100) {
                id="0000"+fInt;
            } else if(fInt<1000) {
                id="000"+fInt;
            } else if(fInt<10000) {
                id="00"+fInt;
            } else if(fInt<100000) {
                id="0"+fInt;
            } else {
                id=""+fInt;
            }
            // Adds a leading zero so that the hundredths always take two digits.
            if(hundredths<10) {
                id=id+"_0"+hundredths;
            } else {
                id=id+"_"+hundredths;
            }
            return id;
        }
    }
}
