/*
 * Stores an extra part recorded under a propane inspection as a sqlite-net row indexed by its
 * parent id, and can turn itself into a transaction record.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class PropaneInspectionExtraPart : IData, IPropaneInspection
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        [Indexed]
        public long PropaneInspectionLastTransactionId
        {
            get; set;
        }

        public string SerialNumber
        {
            get; set;
        }

        public string Comments
        {
            get; set;
        }

        /// <summary>
        /// Copies only SerialNumber and Comments; neither ID nor the parent id is carried over, and
        /// the given GUID links the new record instead.
        /// </summary>
        public TransactionPropaneInspectionExtraPart GetTransaction(Guid transactionPropaneInspectionGuid)
        {
            return new TransactionPropaneInspectionExtraPart { TransactionPropaneInspectionGuid = transactionPropaneInspectionGuid, SerialNumber = this.SerialNumber, Comments = this.Comments };
        }
    }
}
