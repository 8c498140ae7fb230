/*
 * Enumerates tuner kinds with fixed integer values, where zero means Unknown.
 */
namespace TransponderReport
{
    public enum RtlSdrTunerType
    {
        Unknown = 0,
        E4000 = 1,
        FC0012 = 2,
        FC0013 = 3,
        FC2580 = 4,
        R820T = 5
    }
}
