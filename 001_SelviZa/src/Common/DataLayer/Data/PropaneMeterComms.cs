using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Stores the request and responses from the propane meter
    /// </summary>
    public class PropaneMeterComms : Transaction
    {        
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// Raw bytes exchanged with the meter, kept with their timestamp.
        /// </summary>
        public byte[] Data { get; set; }
        public DateTime DateTime { get; set; }
    }
}
