/*
 * Records one meter creep test for a truck: the gallons measured, the meter sale number, whether
 * it passed, the driver's initials and a signature.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionCreepTest : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public decimal Gallons { get; set; }

        public int MeterSaleNumber { get; set; }

        /// <summary>
        /// A new instance takes the current time from DateHelper, so TestTime is filled even if the
        /// caller never assigns it.
        /// </summary>
        public DateTime TestTime { get; set; } = DateHelper.CurrentTime;

        public bool Passed { get; set; }

        public string DriverInitials { get; set; } = "";

        public string TruckNumber { get; set; } = "";

        public byte[] Signature { get; set; }
    }
}
