/*
 * Drives the real main window: frames are decoded into the shared aircraft table, then the grid is
 * refreshed and its cells checked. The tests cover a reference position taken from the text boxes
 * or from an aircraft, and per-aircraft CSV logging. The grid changes only when
 * RefreshAircraftTable runs, so tests call it after decoding or after changing the distance unit.
 * Surface positions need the reference to be set before their frames are decoded.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TransponderReport.Tests
{
    public class MainWindowTests : DecoderState
    {
        /// <summary>
        /// These are paired airborne and surface position frames; the assertions below show the
        /// airborne pair resolving to 52.2659,3.9384.
        /// </summary>
        private const string AirborneEven = "8D40621D58C382D690C8AC2863A7";
        private const string AirborneOdd = "8D40621D58C386435CC412692AD6";
        private const string SurfaceEven = "8D48417539EA038589C9ABFCEB75";
        private const string SurfaceOdd = "8D48417539EA05323DAEBB366CA8";

        private static DataGridViewRow Row(MainForm form, string icao)
        {
            // Single throws if no row, or more than one row, holds the address, so a duplicate row
            // also fails the test.
            return form.aircraftGridView.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells["Icao"].Value == icao);
        }

        [Fact]
        public void TableListsAircraftWithTheirDistanceFromTheReference()
        {
            using (MainForm form = ShowMainForm())
            {
                form.latTextBox.Text = "51.2659";
                form.lonTextBox.Text = "3.9384";
                // Invalid text leaves the last valid reference, 51.2659,3.9384, in effect, as the
                // distances below show.
                form.latTextBox.Text = "not a number";
                Decode(AirborneEven, AirborneOdd, "8D4840D6202CC371C32CE0576098");

                form.distanceTypeComboBox.SelectedItem = DistanceType.Kilometers;
                form.RefreshAircraftTable();
                Assert.Equal(2, form.aircraftGridView.Rows.Count);
                Assert.Equal("52.2659,3.9384", Row(form, "40621D").Cells["GeoCode"].Value);
                // The aircraft is exactly one degree of latitude north of the reference, which is
                // about 111.2 km.
                Assert.Equal("111.2", Row(form, "40621D").Cells["Distance"].Value);
                // This aircraft sent an identification only, so it has no position and its
                // distance cell is empty.
                Assert.Equal("", Row(form, "4840D6").Cells["Distance"].Value);

                form.distanceTypeComboBox.SelectedItem = DistanceType.Miles;
                form.RefreshAircraftTable();
                // 111.2 km divided by about 1.609 km per mile gives 69.1.
                Assert.Equal("69.1", Row(form, "40621D").Cells["Distance"].Value);
            }
        }

        [Fact]
        public void SurfacePositionNeedsTheReferenceFromTheTextBoxes()
        {
            using (MainForm form = ShowMainForm())
            {
                Decode(SurfaceEven, SurfaceOdd);
                form.RefreshAircraftTable();
                // With no reference set, surface frames give this error text in place of
                // coordinates.
                Assert.Equal("Invalid Lat/lon ref in settings", Row(form, "484175").Cells["GeoCode"].Value);
                Assert.Equal("", Row(form, "484175").Cells["Distance"].Value);

                form.latTextBox.Text = "51.99";
                form.lonTextBox.Text = "4.375";
                // Decoding the same pair again after the reference is set replaces the error text
                // with a position.
                Decode(SurfaceEven, SurfaceOdd);
                Assert.Equal("52.32066,4.73477", MainForm.aircraftList["484175"].GeoCode);
                Assert.Equal("90 Gnd", MainForm.aircraftList["484175"].Heading);
            }
        }

        [Fact]
        public void ReferenceIsTakenFromTheFirstAirborneFix()
        {
            using (MainForm form = ShowMainForm())
            {
                form.refFromAircraftCheckBox.Checked = true;
                // The airborne frames come first, so their fix becomes the reference the surface
                // frames are then resolved against.
                Decode(AirborneEven, AirborneOdd, SurfaceEven, SurfaceOdd);
                form.RefreshAircraftTable();

                Assert.Equal("52.2659", form.latTextBox.Text);
                Assert.Equal("3.9384", form.lonTextBox.Text);
                Assert.Equal("52.32066,4.73477", MainForm.aircraftList["484175"].GeoCode);
            }
        }

        [Fact]
        public void LoggingWritesTheChosenAircraftsMessagesOnly()
        {
            using (MainForm form = ShowMainForm())
            {
                string report = form.reportPathLabel.Text + "4840D6_message.csv";
                string otherReport = form.reportPathLabel.Text + "40621D_message.csv";
                // Old files are deleted first, so the line counts cover only this test's records.
                File.Delete(report);
                File.Delete(otherReport);
                form.icaoToLogTextBox.Text = "4840D6";
                form.loggingCheckBox.Checked = true;
                Decode("8D4840D6202CC371C32CE0576098", AirborneEven, "8D4840D6202CC371C32CE0576098");

                // A DF 5 identity reply is one record: the frame and its squawk on one line.
                string squawkReport = form.reportPathLabel.Text + "4CA2B1_message.csv";
                File.Delete(squawkReport);
                // Changing the address while logging stays on switches which aircraft is written.
                form.icaoToLogTextBox.Text = "4CA2B1";
                Decode("280008081CC613");
                form.loggingCheckBox.Checked = false;

                string[] lines = File.ReadAllLines(report);
                File.Delete(report);
                // The file holds the header plus the two 4840D6 frames; the 40621D frame between
                // them is not written.
                Assert.Equal(3, lines.Length);
                Assert.Equal("Date Time,ICAO,DF,Message,Data,Data,Data,Data,Data,Data", lines[0]);
                Assert.Contains(",'4840D6,17,'8D4840D6202CC371C32CE0576098,TC:4,CallSign:KLM1023,", lines[1]);
                Assert.False(File.Exists(otherReport));

                string[] squawkLines = File.ReadAllLines(squawkReport);
                File.Delete(squawkReport);
                Assert.Equal(2, squawkLines.Length);
                Assert.Equal("Date Time,ICAO,DF,Message,Data,Data,Data,Data,Data,Data", squawkLines[0]);
                Assert.EndsWith(",'4CA2B1,5,'280008081CC613,TC:3,Squawk:1200", squawkLines[1]);
            }
        }
    }
}
