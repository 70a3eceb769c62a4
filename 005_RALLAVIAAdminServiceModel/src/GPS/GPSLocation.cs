/*
 * Computes great-circle distance in kilometres between points given in degrees, using the
 * spherical law of cosines on a sphere with a 40000 km circumference. Location holds one point,
 * and every CalculateDistance overload ends in the four-number version; the params overload sums
 * the distances between consecutive points to give a path length.
 */
using System;
using System.Runtime.CompilerServices;

namespace RALLAVIA.Admin.ServiceModel.GPS
{
    public sealed class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
    public static class TrackingHelper
    {
        public const double pi180 = Math.PI / 180;
        public const double pi2 = Math.PI * 2;
        public const double circumference = 40000; // in KM

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static double DegreesToRadians(double degrees)
        {
            return degrees * pi180;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double CalculateDistance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            var rlat1 = DegreesToRadians(latitude1);
            var rlon1 = DegreesToRadians(longitude1);
            var rlat2 = DegreesToRadians(latitude2);
            var rlon2 = DegreesToRadians(longitude2);
            var dLon = Math.Abs(rlon1 - rlon2);
            if (dLon > Math.PI)
                dLon = pi2 - dLon;

            var cosSigma = Math.Sin(rlat2) * Math.Sin(rlat1) + Math.Cos(rlat2) * Math.Cos(rlat1) * Math.Cos(dLon);
            // Rounding can push cosSigma just outside -1..1 for identical or antipodal points, and
            // Acos would then return NaN; clamping keeps the result at 0 or at half the
            // circumference.
            var dSigma = Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosSigma)));
            // Arc angle times circumference over 2π; e.g. two equator points 90 degrees apart give
            // π/2, so 40000 * (π/2) / 2π = 10000 km.
            return (circumference * dSigma) / pi2;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double CalculateDistance(Location location1, Location location2)
        {
            return CalculateDistance(location1.Latitude, location1.Longitude, location2.Latitude, location2.Longitude);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double CalculateDistance(params Location[] locations)
        {
            var distance = 0.0;
            // Adds the legs between neighbours in order; with zero or one location the loop does
            // not run and 0 is returned.
            for (var i = 0; i < locations.Length - 1; i++)
            {
                var location1 = locations[i];
                var location2 = locations[i + 1];
                distance += CalculateDistance(location1, location2);
            }
            return distance;
        }
    }
}
