/*
 * Chooses whether Haversine uses the earth radius in miles or in kilometers.
 */
namespace TransponderReport
{
    public enum DistanceType
    {
        Miles,
        Kilometers
    }
}
