using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane inspection regulator from the last transaction.
    /// </summary>
    public class PropaneInspectionRegulator : IData, IPropaneInspection
    {
        /// <summary>
        /// A unique identifier for the propane inspection regulator.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The propane inspection ID the tank was used with.
        /// </summary>
        [Indexed]
        public long PropaneInspectionLastTransactionId { get; set; }

        /// <summary>
        /// The unique identifier of the regultor type
        /// </summary>
        public long PropaneRegulatorTypeID { get; set; }

        /// <summary>
        /// The code of the regultor type
        /// </summary>
        public string PropaneRegulatorTypeCode { get; set; }

        /// <summary>
        /// The unique identifier of the manufacturer
        /// </summary>
        public long ManufacturerID { get; set; }

        /// <summary>
        /// The code of the manufacturer
        /// </summary>
        public string ManufacturerCode { get; set; }

        /// <summary>
        /// The serial number of the regulator
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// The model number of the regulator
        /// </summary>
        public string ModelNumber { get; set; }

        /// <summary>
        /// The code date of the regulator
        /// </summary>
        public string CodeDate { get; set; }

        /// <summary>
        /// The lockup pressure of the regulator
        /// </summary>
        public decimal LockupPressure { get; set; }

        /// <summary>
        /// The manufactured year of the regulator
        /// </summary>
        public string ManufacturedYear { get; set; }

        /// <summary>
        /// The comments of the regulator
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// The pressure unit abbreviation of the regulator
        /// </summary>
        public string PressureUnit { get; set; }
    }
}
