/*
 * Holds the results of the leak, pressure, lock and flow tests on a regulator during one propane
 * inspection iteration. Unlike the sibling inspection classes, only the class carries a
 * Description key; no property has Description or Report attributes.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    [System.ComponentModel.DescriptionAttribute("@string/PressureTest")]
    public class TransactionPropaneInspectionRegulatorTest : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }

        /// <summary>
        /// Each test stores a reading and a time held, both as decimals, and a unit string further
        /// down.
        /// </summary>
        public decimal LeakTest { get; set; }
        public decimal LeakTimeHeld { get; set; }
        public decimal PressureTest { get; set; }
        public decimal PressureTimeHeld { get; set; }
        public decimal LockTest { get; set; }
        public decimal LockTimeHeld { get; set; }
        public decimal FlowTest { get; set; }
        public decimal FlowTimeHeld { get; set; }

        /// <summary>
        /// The start and end times are nullable and stay null until a test is timed; nothing here
        /// checks that an end comes after its start.
        /// </summary>
        public DateTime? LeakTestStartTime { get; set; }
        public DateTime? PressureTestStartTime { get; set; }
        public DateTime? LockTestStartTime { get; set; }
        public DateTime? FlowTestStartTime { get; set; }

        public DateTime? LeakTestEndTime { get; set; }
        public DateTime? PressureTestEndTime { get; set; }
        public DateTime? LockTestEndTime { get; set; }
        public DateTime? FlowTestEndTime { get; set; }
        
        public string Regulator { get; set; } = "";
        public string LeakUnit { get; set; } = "";
        public string PressureUnit { get; set; } = "";
        public string LockUnit { get; set; } = "";
        /// <summary>
        /// Only the lock and flow tests record a pass or fail string and a failure reason. All text
        /// fields default to empty.
        /// </summary>
        public string LockPassedFailed { get; set; } = "";
        public string LockFailedReason { get; set; } = "";
        public string FlowUnit { get; set; } = "";
        public string FlowPassedFailed { get; set; } = "";
        public string FlowFailedReason { get; set; } = "";
    }

}
