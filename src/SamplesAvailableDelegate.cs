/*
 * Declares an event handler signature that carries SamplesAvailableEventArgs from a sender.
 */
namespace TransponderReport
{
    public delegate void SamplesAvailableDelegate(object sender, SamplesAvailableEventArgs e);
}
