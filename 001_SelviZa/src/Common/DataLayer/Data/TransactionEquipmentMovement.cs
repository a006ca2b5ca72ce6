/*
 * SQLite row describing one movement of a piece of equipment at a scheduled stop. It ties to an
 * invoice header by both an indexed Guid and a numeric ID, and to a stop iteration. Links to a
 * service, fault, exchanged equipment, meter and manifold tank are nullable longs, each paired
 * with a code or serial string. Fault and part rows in sibling tables carry a movement Guid to
 * refer back to a movement.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionEquipmentMovement : Transaction, ITransactionMultiStop
    {
        public TransactionEquipmentMovement() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        /// <summary>
        /// The numeric header ID is stored beside the Guid, but only the Guid carries an index, so
        /// header lookups should filter on the Guid.
        /// </summary>
        public long TransactionInvoiceHeaderID { get; set; }

        public int Iteration { get; set; }

        [Indexed]
        public long EquipmentID { get; set; }

        public string SerialNumber { get; set; }
        public string EquipmentTypeCode { get; set; }
        public string EquipmentTypeDescription { get; set; }
        public long? EquipmentTypeID { get; set; }
        public string Location { get; set; }
        public int Temperature { get; set; }
        public EquipmentMovementType Type { get; set; }

        /// <summary>
        /// Each optional link is a nullable ID that stays null when nothing is attached, and its
        /// code or serial string sits next to it.
        /// </summary>
        public long? EquipmentServiceID { get; set; }
        public string EquipmentServiceCode { get; set; }

        public long? EquipmentFaultID { get; set; }
        public string EquipmentFaultCode { get; set; }

        public long? ExchangedEquipmentID { get; set; }

        public long? ExchangeEquipmentTypeID { get; set; }
        public string ExchangeEquipmentSerialNumber { get; set; }

        public string RouteId { get; set; }
        public long ScheduledStopID { get; set; }

        public string Comment { get; set; }

        public long? MeterID { get; set; }
        public string MeterSerialNumber { get; set; }

        public long? ManifoldTankID { get; set; }
        public string ManifoldTankSerialNumber { get; set; }

        /// <summary>
        /// The eight mixture and eight flavor slots default to empty strings rather than null, so
        /// unused slots are stored as empty text.
        /// </summary>
        public string Mixture1 { get; set; } = "";
        public string Mixture2 { get; set; } = "";
        public string Mixture3 { get; set; } = "";
        public string Mixture4 { get; set; } = "";
        public string Mixture5 { get; set; } = "";
        public string Mixture6 { get; set; } = "";
        public string Mixture7 { get; set; } = "";
        public string Mixture8 { get; set; } = "";

        public string Flavor1 { get; set; } = "";
        public string Flavor2 { get; set; } = "";
        public string Flavor3 { get; set; } = "";
        public string Flavor4 { get; set; } = "";
        public string Flavor5 { get; set; } = "";
        public string Flavor6 { get; set; } = "";
        public string Flavor7 { get; set; } = "";
        public string Flavor8 { get; set; } = "";
    }
}
