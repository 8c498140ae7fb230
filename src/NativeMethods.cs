/*
 * Declares the librtlsdr entry points as Cdecl platform calls. rtlsdr_open yields the device
 * handle that each later call takes until rtlsdr_close. RtlDevice treats a nonzero int from
 * rtlsdr_open as failure.
 */
using System;
using System.Runtime.InteropServices;

namespace TransponderReport
{
    /// <summary>
    /// The librtlsdr calls this program makes, as rtl-sdr.h declares them.
    /// </summary>
    internal static class NativeMethods
    {
        private const string LibRtlSdr = "rtlsdr";

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint rtlsdr_get_device_count();

        /// <summary>
        /// The library owns the returned text, so it is copied here and never freed.
        /// </summary>
        public static string rtlsdr_get_device_name(uint index)
        {
            return Marshal.PtrToStringAnsi(rtlsdr_get_device_name_native(index));
        }

        /// <summary>
        /// Bound as returning IntPtr because a string return type would make the marshaller free
        /// memory the library owns.
        /// </summary>
        [DllImport(LibRtlSdr, EntryPoint = "rtlsdr_get_device_name", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr rtlsdr_get_device_name_native(uint index);

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_open(out IntPtr dev, uint index);

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_close(IntPtr dev);

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_set_center_freq(IntPtr dev, uint freq);

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_set_sample_rate(IntPtr dev, uint rate);

        /// <summary>
        /// RtlDevice passes 0 here for automatic gain.
        /// </summary>
        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_set_tuner_gain_mode(IntPtr dev, int manual);

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_reset_buffer(IntPtr dev);

        /// <summary>
        /// Blocks the calling thread, calling cb for each filled buffer until rtlsdr_cancel_async
        /// is called, so the delegate must stay reachable the whole time.
        /// </summary>
        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_read_async(IntPtr dev, RtlSdrReadAsyncDelegate cb, IntPtr ctx, uint buf_num, uint buf_len);

        [DllImport(LibRtlSdr, CallingConvention = CallingConvention.Cdecl)]
        public static extern int rtlsdr_cancel_async(IntPtr dev);
    }
}
