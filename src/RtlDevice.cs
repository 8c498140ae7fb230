using System;
using System.Threading;

namespace TransponderReport
{
    /// <summary>
    /// One RTL-SDR receiver tuned to 1090 MHz: its samples come as SamplesAvailable events, raised
    /// on a reading thread of its own between Start and Stop.
    /// </summary>
    public unsafe class RtlDevice : IDisposable
    {
        private const uint Frequency = 1090000000;
        private const uint SampleRate = 2000000;

        private IntPtr _dev;
        private Thread _readThread;
        private Complex[] _samples = new Complex[0];
        // Held in a field for as long as native code may call it.
        private readonly RtlSdrReadAsyncDelegate _readCallback;

        public event SamplesAvailableDelegate SamplesAvailable;

        public RtlDevice(DeviceDisplay device)
        {
            if (NativeMethods.rtlsdr_open(out _dev, device.Index) != 0)
            {
                throw new ApplicationException("Cannot open receiver " + device);
            }
            NativeMethods.rtlsdr_set_center_freq(_dev, Frequency);
            NativeMethods.rtlsdr_set_sample_rate(_dev, SampleRate);
            // 0 asks the tuner for automatic gain.
            NativeMethods.rtlsdr_set_tuner_gain_mode(_dev, 0);
            _readCallback = OnSamplesRead;
        }

        public void Start()
        {
            NativeMethods.rtlsdr_reset_buffer(_dev);
            _readThread = new Thread(() => NativeMethods.rtlsdr_read_async(_dev, _readCallback, IntPtr.Zero, 0, 0));
            _readThread.IsBackground = true;
            _readThread.Start();
        }

        public void Stop()
        {
            if (_readThread == null)
            {
                return;
            }
            // A cancel that comes before the read has begun is lost, so it is asked again until the thread ends.
            do
            {
                NativeMethods.rtlsdr_cancel_async(_dev);
            }
            while (!_readThread.Join(100));
            _readThread = null;
        }

        public void Dispose()
        {
            Stop();
            if (_dev != IntPtr.Zero)
            {
                NativeMethods.rtlsdr_close(_dev);
                _dev = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Unsigned 8-bit I/Q pairs centred on 128 become Complex samples.
        /// </summary>
        private void OnSamplesRead(byte* buf, uint len, IntPtr ctx)
        {
            int count = (int)(len / 2);
            if (_samples.Length < count)
            {
                _samples = new Complex[count];
            }
            fixed (Complex* samples = _samples)
            {
                for (int i = 0; i < count; i++)
                {
                    samples[i].Real = buf[2 * i] - 128;
                    samples[i].Imag = buf[2 * i + 1] - 128;
                }
                SamplesAvailable?.Invoke(this, new SamplesAvailableEventArgs { Buffer = samples, Length = count });
            }
        }
    }
}
