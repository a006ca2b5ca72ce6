/*
 * Stores which survey header applies to which customer stop as a SQLite row, with both ID columns
 * indexed for lookup.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class CustomerMangoSurvey : IData
    {
        [PrimaryKey] [AutoIncrement] public long ID { get; set; }
        [Indexed] public long CustomerStopId { get; set; }
        [Indexed] public long MangoSurveyHeaderId { get; set; }
    }
}
