/*
 * Builds receiver magnitude samples for known frames, runs them through one AdsbBitDecoder and
 * compares the frames it raises with the originals. Frames with bad parity must be dropped.
 * Samples are fed one at a time, across all frames in sequence, so each test also shows the
 * decoder finds the next preamble after a frame.
 */
using System.Collections.Generic;
using Xunit;

namespace TransponderReport.Tests
{
    public class DemodulatorTests
    {
        private const int Pulse = 16000;
        private const int Noise = 2;

        /// <summary>
        /// Magnitudes at 2 Msps: silence, the preamble, two samples a bit, then silence.
        /// </summary>
        private static IEnumerable<int> Modulate(string hex)
        {
            byte[] frame = myDecode.StringToByteArray(hex);
            for (int i = 0; i < 50; i++) yield return Noise;
            // Preamble pulses fall on samples 0, 2, 7 and 9, which at two samples per microsecond
            // is 0, 1, 3.5 and 4.5 µs.
            for (int i = 0; i < 16; i++) yield return i == 0 || i == 2 || i == 7 || i == 9 ? Pulse : Noise;
            for (int i = 0; i < frame.Length * 8; i++)
            {
                // Bits go most significant first; a 1 is a pulse in the first half-bit and a 0 a
                // pulse in the second, so byte 0xA0 starts Pulse,Noise then Noise,Pulse.
                bool one = (frame[i / 8] & (0x80 >> (i % 8))) != 0;
                yield return one ? Pulse : Noise;
                yield return one ? Noise : Pulse;
            }
            // The trailing silence keeps the next frame's preamble apart from this frame's bits.
            for (int i = 0; i < 300; i++) yield return Noise;
        }

        private static List<string> Demodulate(params string[] frames)
        {
            List<string> found = new List<string>();
            AdsbBitDecoder decoder = new AdsbBitDecoder();
            decoder.FrameReceived += (frame, length) =>
            {
                // Only the first length bytes are copied, so a 7-byte frame becomes 14 hex digits.
                byte[] bytes = new byte[length];
                System.Array.Copy(frame, bytes, length);
                found.Add(myDecode.ByteArrayToHexString(bytes));
            };
            foreach (string hex in frames)
            {
                foreach (int magnitude in Modulate(hex))
                {
                    decoder.ProcessSample(magnitude);
                }
            }
            return found;
        }

        [Fact]
        public void FramesComeOutByteForByteWithTheirLength()
        {
            Assert.Equal(new[] { "5D4CA2B19570C0", "8DD4193410856BFBF17F6A2AA62F", "280008081CC613" },
                         Demodulate("5D4CA2B19570C0", "8DD4193410856BFBF17F6A2AA62F", "280008081CC613"));
        }

        [Fact]
        public void ExtendedSquitterWithBadParityIsDropped()
        {
            // This is the valid frame above with its last hex digit changed, so its parity no
            // longer checks.
            Assert.Empty(Demodulate("8D4840D6202CC371C32CE0576099"));
        }

        [Fact]
        public void AllCallReplyMayCarryTheInterrogatorsCodeButNoOtherParityError()
        {
            // 5D4CA2B19570C0 checks with interrogator code 0: a code in the low seven bits passes.
            Assert.Equal(new[] { "5D4CA2B19570C5" }, Demodulate("5D4CA2B19570C5", "5D4CA2B19571C0"));
        }
    }
}
