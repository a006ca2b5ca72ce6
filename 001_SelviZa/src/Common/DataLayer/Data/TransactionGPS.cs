/*
 * SQLite row holding one location fix from a device: latitude, longitude, altitude, accuracy,
 * bearing and speed, with the time of the reading.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionGPS : Transaction
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public float Accuracy { get; set; }
        public double Altitude { get; set; }
        public float Bearing { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Speed { get; set; }
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Identifies which device produced the fix, so rows from several devices can share the
        /// table.
        /// </summary>
        public string DeviceId { get; set; }
    }
}
