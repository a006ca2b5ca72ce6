/*
 * Stores one propane inspection history entry as a sqlite-net row: the customer stop ID, date,
 * route, employee name, whether it passed, a GUID kept as text and a Sent flag.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class PropaneInspectionHistory : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        public long CustomerStopID
        {
            get;set;
        }

        public DateTime Date
        {
            get; set;
        }

        public string Route
        {
            get; set;
        }

        public string EmployeeName
        {
            get;set;
        }

        public bool Passed
        {
            get; set;
        }

        public string Guid
        {
            get; set;
        }

        public bool Sent
        {
            get; set;
        }
    }
}
