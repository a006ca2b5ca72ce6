/*
 * SQLite row storing response text of a given type with its file name, date, attempt count and
 * delivery order number.
 */
using System;
using System.IO;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionRMLiveResponse : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public RMLiveResponse RMLiveResponse { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Computed and not stored; for example, "A1.xml" yields "A1".
        /// </summary>
        [Ignore]
        public string FileNameStem => Path.GetFileNameWithoutExtension(FileName);

        public string Data { get; set; }

        public DateTime Date { get; set; }

        public int Attempts { get; set; }

        public string DeliveryOrderNumber { get; set; }
    }
}
