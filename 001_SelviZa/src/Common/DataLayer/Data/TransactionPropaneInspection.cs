/*
 * SQLite row for one propane inspection on an invoice header and iteration. It holds the structure
 * type as an enum, an ID, a code and a description, along with location, capped openings and the
 * inspection outcome. Customer and driver comments are stored with their signatures as raw bitmap
 * bytes. Check, location and tank rows in sibling tables refer to an inspection by Guid.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionPropaneInspection : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGUID { get; set; }

        public int Iteration { get; set; }

        public bool CompletedCheck { get; set; }
        public StructureType StructureType { get; set; }
        /// <summary>
        /// These codes and descriptions default to empty strings, while the other text fields start
        /// as null.
        /// </summary>
        public string StructureTypeCode { get; set; } = "";
        public string StructureTypeDescription { get; set; } = "";
        public string PhysicalLocation { get; set; }
        public decimal CappedOpenings { get; set; }

        public string InspectionCode { get; set; } = "";
        public string Comments { get; set; }
        public string CustomerName { get; set; }
        public byte[] CustomerSignatureBitmap { get; set; }
        public string DriverComments { get; set; }
        public byte[] DriverSignatureBitmap { get; set; }
        public string PermitNumber { get; set; }
        public DateTime DriverDate { get; set; }
        public bool InspectionPassed { get; set; }

        public long? StructureTypeID { get; set; }
    }
}
