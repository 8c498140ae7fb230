namespace TransponderReport
{
    /// <summary>
    /// Mode S frames at the bit level: the demodulator that finds them in a 2 Msps stream of
    /// magnitudes, and the CRC-24 parity that checks them and carries the address.
    /// </summary>
    public class AdsbBitDecoder
    {
        private const int PreambleSamples = 16;
        private const int LongFrameBits = 112;
        private const int ShortFrameBits = 56;
        // Enough samples for a preamble and a long frame: one bit a microsecond, two samples a bit.
        private const int WindowSamples = PreambleSamples + LongFrameBits * 2;

        // The preamble's pulses at 0, 1.0, 3.5 and 4.5 us; every other preamble sample is a gap.
        private static readonly int[] PreamblePulses = { 0, 2, 7, 9 };
        private static readonly int[] PreambleGaps = { 1, 3, 4, 5, 6, 8, 10, 11, 12, 13, 14, 15 };

        private readonly int[] _window = new int[WindowSamples];
        private int _next;
        private int _filled;
        private int _skip;

        public event FrameReceivedDelegate FrameReceived;

        /// <summary>
        /// Takes one magnitude (Real*Real + Imag*Imag) per sample at 2 Msps and raises
        /// FrameReceived for each frame whose preamble starts at the oldest sample held.
        /// </summary>
        public void ProcessSample(int magnitude)
        {
            _window[_next] = magnitude;
            _next = (_next + 1) % WindowSamples;
            if (_filled < WindowSamples)
            {
                _filled++;
                if (_filled < WindowSamples)
                {
                    return;
                }
            }

            // The samples of a frame already passed on cannot start another one.
            if (_skip > 0)
            {
                _skip--;
                return;
            }

            if (!HasPreamble())
            {
                return;
            }

            byte[] frame = new byte[LongFrameBits / 8];
            int bits = LongFrameBits;
            for (int i = 0; i < bits; i++)
            {
                if (Sample(PreambleSamples + 2 * i) > Sample(PreambleSamples + 2 * i + 1))
                {
                    frame[i / 8] |= (byte)(0x80 >> (i % 8));
                }
                // The first five bits are the downlink format, which sets the frame's length.
                if (i == 4 && (frame[0] >> 3) < 16)
                {
                    bits = ShortFrameBits;
                }
            }

            int length = bits / 8;
            if (!ParityAccepted(frame, length))
            {
                return;
            }

            _skip = PreambleSamples + bits * 2 - 1;
            FrameReceived?.Invoke(frame, length);
        }

        /// <summary>
        /// The ICAO address: DF 11, 17 and 18 carry it in bytes 1-3; every other format overlays
        /// it on the parity, so there it is the last three bytes XOR the CRC of those before them.
        /// </summary>
        public static uint GetICAOAddress(byte[] frame)
        {
            int df = frame[0] >> 3;
            if (df == 11 || df == 17 || df == 18)
            {
                return (uint)(frame[1] << 16 | frame[2] << 8 | frame[3]);
            }

            return Remainder(frame, frame.Length);
        }

        /// <summary>
        /// Mode S CRC-24, generator polynomial 0xFFF409, over the first count bytes.
        /// </summary>
        internal static uint Crc24(byte[] data, int count)
        {
            uint crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= (uint)data[i] << 16;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x800000) != 0 ? (crc << 1) ^ 0xFFF409 : crc << 1;
                }
            }

            return crc & 0xFFFFFF;
        }

        /// <summary>
        /// The last three of length bytes XOR the CRC of the bytes before them: 0 for a frame
        /// with intact plain parity.
        /// </summary>
        private static uint Remainder(byte[] frame, int length)
        {
            uint parity = (uint)(frame[length - 3] << 16 | frame[length - 2] << 8 | frame[length - 1]);
            return parity ^ Crc24(frame, length - 3);
        }

        /// <summary>
        /// DF 17 and 18 must check; DF 11 may leave the interrogator's code in the low seven bits;
        /// other formats pass, since their parity carries the address.
        /// </summary>
        private static bool ParityAccepted(byte[] frame, int length)
        {
            int df = frame[0] >> 3;
            if (df == 17 || df == 18)
            {
                return Remainder(frame, length) == 0;
            }
            if (df == 11)
            {
                return (Remainder(frame, length) & ~0x7Fu) == 0;
            }

            return true;
        }

        private bool HasPreamble()
        {
            int weakestPulse = int.MaxValue;
            foreach (int i in PreamblePulses)
            {
                weakestPulse = System.Math.Min(weakestPulse, Sample(i));
            }
            foreach (int i in PreambleGaps)
            {
                if (Sample(i) >= weakestPulse)
                {
                    return false;
                }
            }

            return true;
        }

        // Sample offset from the oldest one held; _next is where the oldest sits once the window is full.
        private int Sample(int offset)
        {
            return _window[(_next + offset) % WindowSamples];
        }
    }
}
