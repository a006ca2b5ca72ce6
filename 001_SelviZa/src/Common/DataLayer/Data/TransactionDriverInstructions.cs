/*
 * SQLite row holding a typed message for a customer stop. The table is indexed on CustomerStopID,
 * while RouteId is stored without an index.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionDriverInstructions : Transaction
    {
        public TransactionDriverInstructions() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long CustomerStopID { get; set; }

        public string RouteId { get; set; }
        public DriverInstructionsType Type { get; set; }
        public string Message { get; set; }
    }
}
