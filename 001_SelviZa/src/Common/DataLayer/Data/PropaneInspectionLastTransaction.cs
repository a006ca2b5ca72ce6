using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane inspection from the last propane tank transaction.
    /// </summary>
    public class PropaneInspectionLastTransaction : IData, IPropaneInspection
    {
        /// <summary>
        /// A unique identifier for the propane inspection.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The customer stop ID the tank was used with.
        /// </summary>
        [Indexed]
        public long CustomerStopId { get; set; }

        /// <summary>
        /// Whether we completed the inspection check.
        /// </summary>
        public bool CompletedCheck { get; set; }

        /// <summary>
        /// The structure type defaults to None with an empty code. StructureTypeID stays null until
        /// a type is chosen.
        /// </summary>
        public StructureType StructureType { get; set; } = StructureType.None;
        public string StructureTypeCode { get; set; } = "";
        public long? StructureTypeID { get; set; }
        public string PhysicalLocation { get; set; }
        /// <summary>
        /// The count of capped openings defaults to zero. It is a decimal, so fractional values are
        /// not blocked.
        /// </summary>
        public decimal CappedOpenings { get; set; } = 0;
        public string Comments { get; set; }
        public string CustomerName { get; set; }
        public string PermitNumber { get; set; }
    }
}
