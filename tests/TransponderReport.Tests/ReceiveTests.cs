/*
 * Runs the receive path end to end: a frames file named by an environment variable feeds the
 * selected device, Start decodes until Stop, and the results reach the aircraft table and the
 * message box. A second test checks that Start with no device chosen leaves the table empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TransponderReport.Tests
{
    public class ReceiveTests : DecoderState
    {
        [Fact]
        public void StartDecodesTheStandInReceiversFramesUntilStop()
        {
            string frames = Path.GetTempFileName();
            // The blank line sits between the two frames, yet both aircraft must appear, so it is
            // passed over.
            File.WriteAllLines(frames, new[] { "8D4840D6202CC371C32CE0576098", "", "280008081CC613" });
            Environment.SetEnvironmentVariable("RTLSDR_STANDIN_FRAMES", frames);
            using (MainForm form = ShowMainForm())
            {
                form.deviceComboBox.SelectedIndex = 0;
                form.startButton.PerformClick();
                Stopwatch waited = Stopwatch.StartNew();
                // The loop pumps window messages until both aircraft appear or ten seconds pass,
                // so a stalled receiver ends in a failed assertion rather than a hang.
                while (MainForm.aircraftList.Count < 2 && waited.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Application.DoEvents();
                }
                form.stopButton.PerformClick();

                Assert.Equal("KLM1023", MainForm.aircraftList["4840D6"].CallSign);
                Assert.Equal("5", MainForm.aircraftList["4CA2B1"].Df);
                Assert.Contains("ICAO: 4840D6", form.messagesTextBox.Text);
            }
            File.Delete(frames);
        }

        [Fact]
        public void StartWithNoReceiverChosenDoesNothing()
        {
            using (MainForm form = ShowMainForm())
            {
                // Start and Stop are called directly with no device selected, and neither may
                // throw.
                form.Start();
                form.Stop();
                Assert.Empty(MainForm.aircraftList);
            }
        }
    }
}
