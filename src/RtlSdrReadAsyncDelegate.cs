/*
 * Declares a cdecl callback that native code can call with a raw byte buffer, its length and a
 * context pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace TransponderReport
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void RtlSdrReadAsyncDelegate(byte* buf, uint len, IntPtr ctx);
}
