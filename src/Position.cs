/*
 * Holds a latitude and longitude as doubles, which Haversine reads as degrees.
 */
namespace TransponderReport
{
    public struct Position
    {
        public double Latitude;
        public double Longitude;
    }
}
