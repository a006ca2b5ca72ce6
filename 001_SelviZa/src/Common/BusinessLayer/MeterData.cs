/*
 * Holds the outcome of one meter reading; ReadMeter keeps polling until Success is true.
 */
using System;


namespace SelviZa.Common.BusinessLayer
{
    public class MeterData
    {
        public Int32 SaleNumber { get; set; }
        public string DateTime { get; set; }
        public Decimal QuantityBeginning { get; set; }
        public Decimal QuantityEnding { get; set; }
        public Decimal FuelQuantity { get; set; }
        public bool MultipleDeliveriesAtSameSite { get; set; }
        public decimal CapacityBeginning { get; set; }
        public decimal CapacityEnding { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Its setter is internal, so only code in this assembly can flag the sale number as
        /// already used.
        /// </summary>
        public bool SaleNumberAlreadyUsed { get; internal set; }
    }
}
