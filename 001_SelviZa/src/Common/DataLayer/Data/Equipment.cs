/*
 * Maps one equipment row: where the item sits, its tank, cycle, purchase and sale details, and
 * three rent slots whose columns differ only by a 1, 2 or 3 suffix. The [Ignore] members,
 * StartingQuantity and six invoice-line slots (two per rent slot), live only in memory while an
 * invoice is built and are never written to the table. GetSerialNumber is the one query here, a
 * primary-key lookup through DataAccess.Database.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A piece of equipment (tank, meter, cooler...) at a customer stop or, with no stop, on the
    /// truck or in the yard. Up to three rent slots bill rent for it.
    /// </summary>
    public class Equipment : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// The column is nullable, so equipment not at a stop keeps a null here and lookups by stop
        /// skip it.
        /// </summary>
        [Indexed]
        public long? CustomerStopID { get; set; }
        /// <summary>
        /// Indexed but not unique. SerialNumber2 has no index, so a search on it scans the whole
        /// table.
        /// </summary>
        [Indexed]
        public string SerialNumber { get; set; } = "";
        public string SerialNumber2 { get; set; } = "";
        public string AssetCode { get; set; } = "";
        public string Model { get; set; } = "";
        public string Status { get; set; } = "";
        public DateTime? StatusDate { get; set; }
        public string BranchId { get; set; } = "";
        public string BinLocation { get; set; } = "";
        public string Location { get; set; } = "";
        public string EquipmentLocationCode { get; set; } = "";
        public string TankType { get; set; } = "";
        public long? EquipmentTypeID { get; set; }
        public long? EquipmentStyleID { get; set; }
        public long? ManufacturerID { get; set; }
        public long? ContractId { get; set; }
        public long? MeterID { get; set; }
        public long? ManifoldTankID { get; set; }
        public long? FullProductID { get; set; }
        public long? EmptyProductID { get; set; }
        public long? WeightProductID { get; set; }
        public bool Owned { get; set; }
        public bool Finance { get; set; }
        public bool ActiveLease { get; set; }
        /// <summary>
        /// Capacity and the percent and alarm columns are integers, so they hold no fractions.
        /// </summary>
        public int Capacity { get; set; }
        public int PercentFull { get; set; }
        public DateTime? PercentFullRecordDate { get; set; }
        public int AlarmLow { get; set; }
        public int AlarmCritical { get; set; }
        public DateTime? InstallDate { get; set; }
        public DateTime? UninstallDate { get; set; }
        public DateTime? FirstInstalledDate { get; set; }
        public DateTime? LastChangeDate { get; set; }
        public DateTime? WarrantyDate { get; set; }
        public DateTime? ManufacturedDate { get; set; }
        public DateTime? PurchasedDate { get; set; }
        public decimal PurchasedCost { get; set; }
        public DateTime? SoldDate { get; set; }
        public decimal SoldPrice { get; set; }
        public int SoldAs { get; set; }
        public decimal DepositAmount { get; set; }
        public long? CycleProductID { get; set; }
        public decimal LastCycleCount { get; set; }
        public DateTime? CyclesLastReadDate { get; set; }
        public decimal CycleRollover { get; set; }
        public decimal FreeCycles { get; set; }
        public bool CycleUseMultiplier { get; set; }
        public decimal CycleMultiplier { get; set; }
        public bool BilledRent { get; set; }

        /// <summary>
        /// Slot 1 has thirteen columns, from RentBill1 to RentTotalRevenue1. Slots 2 and 3 repeat
        /// them exactly, so a column added to one slot does not exist on the others until it is
        /// added there too.
        /// </summary>
        public bool RentBill1 { get; set; }
        public long? RentProductID1 { get; set; }
        public string RentPeriodCode1 { get; set; } = "";
        public string RentGroup1 { get; set; } = "";
        public decimal RentRate1 { get; set; }
        public decimal ProratedAmount1 { get; set; }
        public int RentDay1 { get; set; }
        public DateTime? RentStartDate1 { get; set; }
        public DateTime? RentLastDate1 { get; set; }
        public DateTime? RentStopDate1 { get; set; }
        public DateTime? RentPendingDate1 { get; set; }
        public decimal RentYearlyRevenue1 { get; set; }
        public decimal RentTotalRevenue1 { get; set; }

        public bool RentBill2 { get; set; }
        public long? RentProductID2 { get; set; }
        public string RentPeriodCode2 { get; set; } = "";
        public string RentGroup2 { get; set; } = "";
        public decimal RentRate2 { get; set; }
        public decimal ProratedAmount2 { get; set; }
        public int RentDay2 { get; set; }
        public DateTime? RentStartDate2 { get; set; }
        public DateTime? RentLastDate2 { get; set; }
        public DateTime? RentStopDate2 { get; set; }
        public DateTime? RentPendingDate2 { get; set; }
        public decimal RentYearlyRevenue2 { get; set; }
        public decimal RentTotalRevenue2 { get; set; }

        public bool RentBill3 { get; set; }
        public long? RentProductID3 { get; set; }
        public string RentPeriodCode3 { get; set; } = "";
        public string RentGroup3 { get; set; } = "";
        public decimal RentRate3 { get; set; }
        public decimal ProratedAmount3 { get; set; }
        public int RentDay3 { get; set; }
        public DateTime? RentStartDate3 { get; set; }
        public DateTime? RentLastDate3 { get; set; }
        public DateTime? RentStopDate3 { get; set; }
        public DateTime? RentPendingDate3 { get; set; }
        public decimal RentYearlyRevenue3 { get; set; }
        public decimal RentTotalRevenue3 { get; set; }

        /// <summary>
        /// Not stored; it reads back as 0 after every load.
        /// </summary>
        [Ignore]
        public decimal StartingQuantity { get; set; }

        /// <summary>
        /// The invoice lines billing each rent slot; the _2 lines carry the prorated amounts.
        /// </summary>
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail1 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail1_2 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail2 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail2_2 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail3 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail3_2 { get; set; }

        /// <summary>
        /// The serial number, or the second one when useSerialNumber2 is set; empty when no
        /// equipment has this ID.
        /// </summary>
        internal static string GetSerialNumber(long? equipmentID, bool useSerialNumber2 = false)
        {
            // A null ID skips the query, and Find returns null for an unknown ID; both cases then
            // return an empty string.
            Equipment equipment = equipmentID.HasValue ? DataAccess.Database.Find<Equipment>(equipmentID.Value) : null;
            if (equipment == null)
                return "";
            // With SerialNumber "A100" and SerialNumber2 "B7", this returns "B7" only when
            // useSerialNumber2 is true.
            return useSerialNumber2 ? equipment.SerialNumber2 : equipment.SerialNumber;
        }
    }
}
