/*
 * SQLite row attaching one location, by ID and name, to a propane inspection and iteration through
 * the indexed inspection Guid.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionPropaneInspectionLocation : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }
        public long LocationID { get; set; }
        public string Location { get; set; }
    }
}
