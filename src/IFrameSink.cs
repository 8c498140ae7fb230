/*
 * Defines a frame consumer that can be started, stopped and handed frames with a length.
 */
namespace TransponderReport
{
    public interface IFrameSink
    {
        void Start();
        void Stop();
        void FrameReady(byte[] frame, int actualLength);
    }
}
