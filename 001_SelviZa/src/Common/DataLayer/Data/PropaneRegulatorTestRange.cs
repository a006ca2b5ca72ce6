using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane regulator type test range.
    /// </summary>
    public class PropaneRegulatorTestRange : IData
    {
        /// <summary>
        /// A unique identifier of the propane regulator type test range.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique identifier of the regulator type.
        /// </summary>
        [Indexed]
        public long RegulatorTypeID { get; set; }

        /// <summary>
        /// A unique identifier of the propane pressure unit.
        /// </summary>
        public long PropanePressureUnitID { get; set; }

        /// <summary>
        /// The test defined for this range.
        /// </summary>
        public RegulatorTest Test { get; set; }

        /// <summary>
        /// The minimum pressure for this test.
        /// </summary>
        public decimal MinimumPressure { get; set; }

        /// <summary>
        /// The maximum pressure for this test.
        /// </summary>
        public decimal MaximumPressure { get; set; }

        /// <summary>
        /// The minimum time held for this test.
        /// </summary>
        public decimal MinimumTimeHeldMinutes { get; set; }

        /// <summary>
        /// The maximum time held for this test.
        /// </summary>
        public decimal MaximumTimeHeldMinutes { get; set; }
    }
}
