/*
 * Position and status snapshot for one truck, serialized with Newtonsoft.Json; LastMoved is
 * derived when read and is left out of the JSON.
 */
using Newtonsoft.Json;
using System;

namespace SelviZa.Data.Data
{
    public class TruckLocation
    {
        #region Properties

        public string Route { get; set; }

        public string TruckNumber { get; set; }

        public int Satellites { get; set; }

        public int Elevation { get; set; }

        public int Heading { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public int Speed { get; set; }

        public string DeviceId { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime? LastCommunications { get; set; }

        /// <summary>
        /// Measures time since LastCommunications against local DateTime.Now, so a 09:00 value read
        /// at 09:15 gives 15 minutes; it is null when no communication time is set.
        /// </summary>
        [JsonIgnore]
        public TimeSpan? LastMoved
        {
            get
            {
                if (LastCommunications == null)
                {
                    return null;
                }
                return DateTime.Now - LastCommunications.Value;
            }
        }

        #endregion
    }
}
