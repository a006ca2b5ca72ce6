/*
 * SQLite row recording whether one check of a given type, at a given position, was ticked for a
 * propane inspection, found through the indexed inspection Guid.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionPropaneInspectionCheck : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }
        public int Position { get; set; }
        public bool Checked { get; set; }
        public PropaneInspectionCheckType CheckType { get; set; }
    }
}
