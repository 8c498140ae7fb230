/*
 * Event data holding an unmanaged pointer to Complex samples and their count.
 */
using System;

namespace TransponderReport
{
    public sealed class SamplesAvailableEventArgs : EventArgs
    {
        public unsafe Complex* Buffer { get; set; }
        public int Length { get; set; }
    }
}
