using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Marks the rows of a last propane inspection that GetPropaneInspectionTransaction copies
    /// into a new inspection.
    /// </summary>
    public interface IPropaneInspection
    {
    }

    public class TransactionPDFForm : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
    }

    /// <summary>
    /// A scheduled stop's place in the route, exchanged with the office when the driver
    /// resequences.
    /// </summary>
    public class RouteSequence
    {
        public string CalendarId { get; set; } = "";
        public int CalendarType { get; set; }
        public string RouteId { get; set; } = "";
        public string SequenceNumber { get; set; } = "";
        public string TicketNumber { get; set; } = "";
    }
}
