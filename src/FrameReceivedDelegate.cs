/*
 * Declares a callback for a received frame, given as a byte buffer and an integer length.
 */
using System.Windows.Forms;

namespace TransponderReport
{
    public delegate void FrameReceivedDelegate(byte[] frame, int actualLength);
}
