/*
 * Feeds hex frames through the shared decoder and checks what it records in the static aircraft
 * table, which is keyed by the six-digit address. Two decoder helpers are also called directly,
 * and the device list is checked. Each test starts from the table the base constructor cleared, so
 * every entry seen comes from that test's own frames.
 */
using System.Linq;
using Xunit;

namespace TransponderReport.Tests
{
    public class DecodeTests : DecoderState
    {
        [Fact]
        public void IdentificationNamesTheAircraftWithCallSignAndCountry()
        {
            Decode("8D4840D6202CC371C32CE0576098");

            // The key is the address in upper-case hex; an identification frame alone creates the
            // entry and fills in the call sign and country.
            Aircraft aircraft = MainForm.aircraftList["4840D6"];
            Assert.Equal("KLM1023", aircraft.CallSign);
            Assert.Equal("Netherlands", aircraft.Country);
        }

        [Fact]
        public void FormatsWithAddressOverlaidOnParityLandOnTheAddress()
        {
            // DF 5, 4, 21 and 20 carry the address in the parity; DF 11 in its address bytes.
            Decode("280008081CC613", "2100081897C509", "A800033900000000000000904A00",
                   "A00003B000000000000000B7AEDB", "5D4CA2B19570C0");

            // A single key shows that none of the five formats, each recovering the address its
            // own way, made a second or misread entry.
            Assert.Equal(new[] { "4CA2B1" }, MainForm.aircraftList.Keys.ToArray());
            Assert.Equal("2345", MainForm.aircraftList["4CA2B1"].Squawk);
        }

        [Fact]
        public void IdentityReplyCountsWhateverItsParityBitsHold()
        {
            // Bits 32-36 of this DF 5 reply for 4CA2B1, squawk 7000, are 0.
            Decode("28000A8007ABBF");

            Assert.Equal("7000", MainForm.aircraftList["4CA2B1"].Squawk);
            // A count of 1 shows the reply was taken as one message whatever its parity bits held.
            Assert.Equal(1, MainForm.aircraftList["4CA2B1"].msgCount);
        }

        [Fact]
        public void CommBReplyGivesAltitudeAndIdentification()
        {
            // DF 20 for 4840D6: altitude code 38,000 ft, MB field BDS 2,0 "KLM1023".
            const string frame = "A0001838202CC371C32CE0F15CF5";
            byte[] bytes = myDecode.StringToByteArray(frame);

            // decodeAC13Field takes the frame as a string with one char per raw byte, while
            // isItBDS20 takes the hex text itself.
            Assert.Equal(38000, myDecode.decodeAC13Field(new string(bytes.Select(b => (char)b).ToArray())));
            Assert.True(myDecode.isItBDS20(frame));
        }

        [Fact]
        public void ActiveDevicesListTheStandInReceiver()
        {
            // Assert.Single fails unless exactly one device is listed, and returns that device.
            DeviceDisplay device = Assert.Single(DeviceDisplay.GetActiveDevices());
            Assert.Equal(0u, device.Index);
            Assert.Contains("Stand-in", device.ToString());
        }
    }
}
