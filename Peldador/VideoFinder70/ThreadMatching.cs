/*
 * Runs one matching pass for the form while holding a lock on it. It loads the key list if none is
 * loaded, matches the text box contents against b1.txt in the form's data directory, outputs
 * results, refreshes the result lists and clicks the first-result button.
 */
using System;

namespace Peldador.VideoFinder70
{
    class ThreadMatching
    {
        Form1 f;

        public ThreadMatching(Form1 f1)
        {
            f = f1;
        }


               
        public void start(Object oNotUsed)
        {
            try
            {
                // A step that returns false ends the pass silently, while an exception's text is
                // appended to the form.
                lock (f)
                {
                   
                    bool status;
                    status = true;
                    if (f.myLib.myKeyList == null)
                    {
                        status = f.myLib.loadKey();
                        if (!status) return;
                    }

                    status = f.mainMenuToAPI.library_Matching_1_N(f.textBox1.Text, f.dataDir + "b1.txt");
                    if (!status) return;

                    status = f.mainMenuToAPI.outputResults();
                    if (!status) return;

                    f.gui.setListsOutput();

                    f.buttonFirstResult.PerformClick();

                }
            }
            catch (Exception e)
            {
                f.appendText(e.ToString() + "\n");
            }
        }
    }
}
