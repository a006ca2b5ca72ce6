/*
 * Holds one extra part noted during a propane inspection, linked by inspection GUID and Iteration.
 * Only SerialNumber (Report 1) and Comments (Report 2) carry report attributes.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.DataLayer.Data
{
    [System.ComponentModel.DescriptionAttribute("@string/ExtraParts")]
    public class TransactionPropaneInspectionExtraPart : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }

        [System.ComponentModel.Description("@string/SerialNumber"), Report(1)]
        public string SerialNumber { get; set; }

        [System.ComponentModel.Description("@string/Comments"), Report(2)]
        public string Comments { get; set; }
    }
}
