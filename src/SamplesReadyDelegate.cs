/*
 * Declares a callback that passes a sender, a pointer to Complex samples and a length.
 */
namespace TransponderReport
{
    public unsafe delegate void SamplesReadyDelegate(object sender, Complex* data, int length);
}
