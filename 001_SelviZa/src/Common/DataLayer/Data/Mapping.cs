using System;
using System.Globalization;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Coordinate checks and distances for the map and the off-route search.
    /// </summary>
    public static class Mapping
    {
        /// <summary>
        /// True when both texts are numbers within the latitude and longitude ranges.
        /// </summary>
        public static bool IsValidLatLong(string latitude, string longitude)
        {
            return double.TryParse(latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lat) && Math.Abs(lat) <= 90
                && double.TryParse(longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lng) && Math.Abs(lng) <= 180;
        }

        /// <summary>
        /// Great-circle distance in miles.
        /// </summary>
        public static double CalculateDistance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double rad = Math.PI / 180, dLat = (latitude2 - latitude1) * rad, dLng = (longitude2 - longitude1) * rad;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(latitude1 * rad) * Math.Cos(latitude2 * rad) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }

    /// <summary>
    /// Distances in meters, as the GPS distance warning shows them.
    /// </summary>
    public static class Calculation
    {
        public static double Distance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            return Mapping.CalculateDistance(latitude1, longitude1, latitude2, longitude2) * 1609.344;
        }
    }
}
