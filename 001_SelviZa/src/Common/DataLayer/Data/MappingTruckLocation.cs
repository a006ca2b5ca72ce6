/*
 * Holds a truck's last reported position and device details as a Java object for the mapping code.
 */
using System;
using SelviZa.Common.Utilities;

namespace SelviZa.Common.DataLayer.Data
{
    public class MappingTruckLocation : Java.Lang.Object
    {
        public string Route { get; set; }
        public string TruckNumber { get; set; }
        public string Satellites { get; set; }
        public string Elevation { get; set; }
        public string Heading { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Speed { get; set; }
        public string DeviceId { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? LastCommunications { get; set; }

        /// <summary>
        /// Recomputed on every read as the current time minus LastCommunications. It is null when
        /// no communication time is set. For example, a last communication at 10:00 read at 10:05
        /// gives five minutes.
        /// </summary>
        public TimeSpan? LastMoved
        {
            get
            {
                if (!this.LastCommunications.HasValue)
                {
                    return null;
                }
                
                return DateHelper.CurrentTime - this.LastCommunications.Value;
            }
        }
    }
}
