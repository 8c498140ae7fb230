/*
 * Runs the receiver window. Start opens the chosen receiver, whose reading thread turns each
 * sample into a squared magnitude for an AdsbBitDecoder. FrameReady copies each accepted frame to
 * hex and queues it to the window's thread for myDecode. A one-second timer redraws aircraftList
 * with distances from the reference point in myGlobals. The settings controls write to myGlobals
 * only once Load has set formloadingComplete, and Stop or closing the window disposes the
 * receiver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TransponderReport
{
    public partial class MainForm : Form, IFrameSink
    {
        /// <summary>
        /// Every aircraft heard, by ICAO address; myDecode fills it, on the window's thread only.
        /// </summary>
        public static Dictionary<string, Aircraft> aircraftList = new Dictionary<string, Aircraft>();

        private readonly Haversine haversine = new Haversine();
        private RtlDevice receiver;
        private AdsbBitDecoder bitDecoder;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            deviceComboBox.Items.AddRange(DeviceDisplay.GetActiveDevices());
            distanceTypeComboBox.DataSource = Enum.GetValues(typeof(DistanceType));
            reportPathLabel.Text = logger.GetReportPath();
            refreshTimer.Start();
            myGlobals.formloadingComplete = true;
        }

        /// <summary>
        /// Opens the receiver chosen in the list and passes its frames to FrameReady.
        /// </summary>
        public void Start()
        {
            DeviceDisplay device = deviceComboBox.SelectedItem as DeviceDisplay;
            // Returns with nothing selected, or while a receiver is already open, so a second
            // Start click leaves the running device alone.
            if (device == null || receiver != null)
            {
                return;
            }
            // A new decoder starts with an empty window, so it waits for its first 240 samples (16
            // of preamble plus 112 bits at two samples each) before looking for a frame.
            bitDecoder = new AdsbBitDecoder();
            bitDecoder.FrameReceived += FrameReady;
            receiver = new RtlDevice(device);
            // Both handlers are attached before receiver.Start, since samples come from the
            // reading thread that Start begins.
            receiver.SamplesAvailable += receiver_SamplesAvailable;
            receiver.Start();
        }

        public void Stop()
        {
            if (receiver != null)
            {
                receiver.Dispose();
                // Dispose cancels the read, waits for the reading thread to end and closes the
                // device; clearing the field lets Start open a receiver again.
                receiver = null;
            }
        }

        /// <summary>
        /// Called on the receiver's thread; the decoder and aircraftList belong to the window's.
        /// </summary>
        public void FrameReady(byte[] frame, int actualLength)
        {
            byte[] received = new byte[actualLength];
            // The decoder's buffer is always 14 bytes; a short frame has actualLength 7, so only
            // its 7 bytes reach the hex text.
            Array.Copy(frame, received, actualLength);
            string frameString = myDecode.ByteArrayToHexString(received);
            // BeginInvoke queues the decode onto the window's thread and returns at once, so the
            // reading thread is not held while the decode runs and the text box is updated.
            BeginInvoke((Action)(() =>
            {
                string message = myDecode.doADSBDecode(frameString);
                if (message.Length > 0)
                {
                    messagesTextBox.AppendText(message);
                }
            }));
        }

        private unsafe void receiver_SamplesAvailable(object sender, SamplesAvailableEventArgs e)
        {
            for (int i = 0; i < e.Length; i++)
            {
                Complex sample = e.Buffer[i];
                // RtlDevice makes each part a byte minus 128, so both lie in -128..127 and the sum
                // is at most 128*128*2 = 32768.
                bitDecoder.ProcessSample(sample.Real * sample.Real + sample.Imag * sample.Imag);
            }
        }

        /// <summary>
        /// Fills each aircraft's distance and shows aircraftList in the table.
        /// </summary>
        internal void RefreshAircraftTable()
        {
            Position reference = new Position { Latitude = myGlobals.lat_ref, Longitude = myGlobals.lon_ref };
            DistanceType unit = (DistanceType)distanceTypeComboBox.SelectedItem;
            foreach (Aircraft aircraft in aircraftList.Values)
            {
                // Every aircraft is recomputed on each tick, so a new reference point or unit
                // shows at the next refresh.
                aircraft.Distance = DistanceFrom(reference, aircraft.GeoCode, unit);
            }
            // Rebinding resets the table's scrolling, so it is done only when aircraft are added;
            // otherwise a repaint shows the new values.
            if (aircraftGridView.RowCount != aircraftList.Count)
            {
                aircraftGridView.DataSource = aircraftList.Values.ToList();
            }
            else
            {
                aircraftGridView.Invalidate();
            }

            if (myGlobals.sourceRefLatLon == 1 && myGlobals.airSetDone)
            {
                // Setting the text raises TextChanged, which parses it back into myGlobals.lat_ref
                // and lon_ref.
                latTextBox.Text = myGlobals.lat_ref.ToString();
                lonTextBox.Text = myGlobals.lon_ref.ToString();
            }
        }

        /// <summary>
        /// GeoCode is "lat,lon" once a position is decoded; any other text gives no distance.
        /// </summary>
        private string DistanceFrom(Position reference, string geoCode, DistanceType unit)
        {
            // A null GeoCode becomes empty text, which splits into one part and gives no distance;
            // "51.5,-0.12" splits into two parts that parse, and a distance of 12.34 comes back as
            // "12.3".
            string[] latLon = (geoCode ?? string.Empty).Split(',');
            double latitude, longitude;
            if (latLon.Length != 2 || !double.TryParse(latLon[0], out latitude) || !double.TryParse(latLon[1], out longitude))
            {
                return string.Empty;
            }
            Position position = new Position { Latitude = latitude, Longitude = longitude };
            return haversine.Distance(reference, position, unit).ToString("0.0");
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            RefreshAircraftTable();
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Stop();
        }

        private void latTextBox_TextChanged(object sender, EventArgs e)
        {
            double latitude;
            // Load sets formloadingComplete last, so changes raised before the form has loaded
            // never reach myGlobals; text that does not parse leaves the old reference in place.
            if (myGlobals.formloadingComplete && double.TryParse(latTextBox.Text, out latitude))
            {
                myGlobals.lat_ref = latitude;
            }
        }

        private void lonTextBox_TextChanged(object sender, EventArgs e)
        {
            double longitude;
            if (myGlobals.formloadingComplete && double.TryParse(lonTextBox.Text, out longitude))
            {
                myGlobals.lon_ref = longitude;
            }
        }

        /// <summary>
        /// Checked, the next airborne fix that getGeocodeAir decodes becomes the reference.
        /// </summary>
        private void refFromAircraftCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (myGlobals.formloadingComplete)
            {
                myGlobals.sourceRefLatLon = refFromAircraftCheckBox.Checked ? 1 : 0;
                // Clearing airSetDone on every change stops the refresh from copying an old
                // aircraft reference into the boxes until a new fix has been taken.
                myGlobals.airSetDone = false;
            }
        }

        private void icaoToLogTextBox_TextChanged(object sender, EventArgs e)
        {
            if (myGlobals.formloadingComplete)
            {
                myGlobals.aircraftToLog = icaoToLogTextBox.Text;
            }
        }

        private void loggingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (myGlobals.formloadingComplete)
            {
                myGlobals.LoggingEnabled = loggingCheckBox.Checked;
            }
        }
    }
}
