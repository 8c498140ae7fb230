/*
 * Computes the great-circle distance between two positions given in degrees, using the haversine
 * formula. The earth radius is chosen from the requested unit.
 */
using System;
using System.Device.Location;
using TransponderReport;


namespace TransponderReport
{
    internal class Haversine
    {
        /// <summary>
        /// Calculate the distance between two positions.
        /// </summary>
        /// <param name="pos1">Start position.</param>
        /// <param name="pos2">End position.</param>
        /// <param name="type">Preferred type.</param>
        /// <returns>Distance in KM/Miles.</returns>
        public double Distance(Position pos1, Position pos2, DistanceType type)
        {
            double R = (type == DistanceType.Miles) ? 3960 : 6371; // 6371 => KM | 3960 => MLS
            double dLat = pos2.Latitude - pos1.Latitude;
            double dLon = pos2.Longitude - pos1.Longitude;
            double rLat = toRadian(dLat);
            double rLon = toRadian(dLon);
            // a is the haversine of the central angle, sin²(dLat/2) +
            // cos(lat1)·cos(lat2)·sin²(dLon/2); for (0,0) to (0,1), a ≈ 7.615e-5.
            double a = Math.Sin(rLat / 2) * Math.Sin(rLat / 2) + Math.Cos(toRadian(pos1.Latitude)) * Math.Cos(toRadian(pos2.Latitude)) * Math.Sin(rLon / 2) * Math.Sin(rLon / 2);
            // Clamping sqrt(a) to 1 keeps Asin inside its domain if rounding lifts a above 1. For
            // the example, c ≈ 0.017453, so d ≈ 6371 × 0.017453 ≈ 111.19 km.
            double c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
            double d = R * c;

            return d;
        }

        private double toRadian(double val)
        {
            // Converts degrees to radians, for example 180 to π.
            return (Math.PI / 180) * val;
        }
    }
}
