/*
 * Checks decoder cases that are easy to get wrong: a type code 9 frame pair that resolves to an
 * airborne fix, the message count of a newly seen aircraft, and the sign of the vertical rate.
 */
using Xunit;

namespace TransponderReport.Tests
{
    public class DecoderSlipTests : DecoderState
    {
        [Fact]
        public void TypeCode9IsAnAirbornePosition()
        {
            Decode("8D3C6DD5487D816667D0C854DF31", "8DF396690FEB3B48257CE383EC09");

            Aircraft aircraft = MainForm.aircraftList["3C6DD5"];
            string[] latLon = aircraft.GeoCode.Split(',');
            // The third argument rounds both values to one decimal place before they are compared.
            Assert.Equal(50.1, double.Parse(latLon[0]), 1);
            Assert.Equal(8.6, double.Parse(latLon[1]), 1);
            Assert.Equal("24,000ft Q: 1 (25ft Resolution)", aircraft.Altitude);
            Assert.Equal("11", aircraft.NIC);
        }

        [Fact]
        public void ANewAircraftsFirstFrameCountsOnce()
        {
            Decode("8D4840D6202CC371C32CE0576098");

            // The count is 1, not 2, because the frame that creates the entry must not be counted
            // a second time.
            Assert.Equal(1, MainForm.aircraftList["4840D6"].msgCount);
        }

        [Fact]
        public void VerticalRateIsSignedFeetPerMinute()
        {
            Decode("8D485020994409940838175B284F");

            Assert.Equal("-832 (Geometric)", MainForm.aircraftList["485020"].VSI);
        }
    }
}
