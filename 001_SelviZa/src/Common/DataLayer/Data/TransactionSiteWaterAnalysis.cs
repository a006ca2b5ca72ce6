/*
 * SQLite row holding one water test for a route. It records the test date and location, well
 * source, depth, flow, pressures, occupant count, and regeneration cycle and type. It also holds
 * decimal readings such as hardness, iron, pH and nitrates. Numeric fields default to zero, so an
 * unrecorded reading cannot be told apart from a zero reading.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionSiteWaterAnalysis : Transaction
    {
        public TransactionSiteWaterAnalysis() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public string RouteId { get; set; }
        /// <summary>
        /// Nullable, so a row can exist without a test date.
        /// </summary>
        public DateTime? WaterTestDate { get; set; }
        public string WaterTestLocation { get; set; }
        public string WaterWellSource { get; set; }
        public decimal WaterWellDepth { get; set; }
        public decimal WaterGPM { get; set; }
        public int WaterEWU { get; set; }
        public int WaterTankPressureIn { get; set; }
        public int WaterTankPressureOut { get; set; }
        public int WaterNumberOfOccupants { get; set; }
        public int WaterRegenerationCycle { get; set; }
        public WaterRegeneration WaterRegenerationType { get; set; }
        public decimal WaterHardness { get; set; }
        public decimal WaterAlkalinity { get; set; }
        public decimal WaterTDS { get; set; }
        public decimal WaterTurbidity { get; set; }
        public decimal WaterTannins { get; set; }
        public decimal WaterIron { get; set; }
        public decimal WaterHydrogenSulfate { get; set; }
        public decimal WaterNitrates { get; set; }
        public decimal WaterPH { get; set; }
        public decimal WaterMagnesium { get; set; }
        public decimal WaterChloride { get; set; }
        public decimal WaterOther { get; set; }
        public decimal WaterIronBacteria { get; set; }
    }
}
