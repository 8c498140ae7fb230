using System.Windows.Forms;
using Xunit;

// The decoder keeps its state in statics, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransponderReport.Tests
{
    /// <summary>
    /// Clears the decoder's static state before each test of a class that derives from it.
    /// </summary>
    public abstract class DecoderState
    {
        protected DecoderState()
        {
            MainForm.aircraftList.Clear();
            myGlobals.lat_ref = 0;
            myGlobals.lon_ref = 0;
            myGlobals.sourceRefLatLon = 0;
            myGlobals.airSetDone = false;
            myGlobals.LoggingEnabled = false;
            myGlobals.aircraftToLog = string.Empty;
        }

        /// <summary>
        /// The main window as the program opens it, its Load run.
        /// </summary>
        protected static MainForm ShowMainForm()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static void Decode(params string[] frames)
        {
            foreach (string frame in frames)
            {
                myDecode.doADSBDecode(frame);
            }
        }
    }
}
