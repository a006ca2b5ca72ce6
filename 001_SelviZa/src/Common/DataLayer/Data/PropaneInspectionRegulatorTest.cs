/*
 * Records regulator results of a propane inspection as a sqlite-net row indexed by its parent id.
 * Four tests (leak, pressure, lock and flow) each keep a decimal reading, a free-text unit and a
 * time held. Only lock and flow also carry a pass/fail string and a failure reason.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class PropaneInspectionRegulatorTest : IData, IPropaneInspection
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        [Indexed]
        public long PropaneInspectionLastTransactionId
        {
            get; set;
        }

        public string Regulator
        {
            get; set;
        }

        /// <summary>
        /// The reading and its unit are stored apart, so LeakTest means nothing without LeakUnit;
        /// change them together.
        /// </summary>
        public decimal LeakTest
        {
            get; set;
        }

        public string LeakUnit
        {
            get; set;
        }

        public decimal LeakTimeHeld
        {
            get; set;
        }

        public decimal PressureTest
        {
            get; set;
        }

        public string PressureUnit
        {
            get; set;
        }

        public decimal PressureTimeHeld
        {
            get; set;
        }

        public decimal LockTest
        {
            get; set;
        }

        public string LockUnit
        {
            get; set;
        }

        public decimal LockTimeHeld
        {
            get; set;
        }

        public string LockPassedFailed
        {
            get; set;
        }

        public string LockFailedReason
        {
            get; set;
        }

        public decimal FlowTest
        {
            get; set;
        }

        public string FlowUnit
        {
            get; set;
        }

        public decimal FlowTimeHeld
        {
            get; set;
        }

        public string FlowPassedFailed
        {
            get; set;
        }

        public string FlowFailedReason
        {
            get; set;
        }
    }
}
