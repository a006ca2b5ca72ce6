/*
 * Maps the equipment service table and adds unstored working data, all marked Ignore: invoice
 * details, a single fault, a fault list and a part list. The constructor creates the three lists,
 * so code adding to them needs no null check. RemoveDetail works on the current stop of the
 * QuickEntryInvoice singleton, and GetList can put a placeholder row with ID -1 first.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;
using System;
using System.Collections.Generic;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentService : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        public bool Pickup { get; set; }
        public decimal Hours { get; set; }
        public decimal PartAmount { get; set; }
        public bool PrintServiceMessage { get; set; }
        public string Comment { get; set; }
        public Guid TransactionWorkTimeGUID { get; set; } = Guid.Empty;
        #endregion Public Members

        #region NonStored

        [Ignore]
        public List<TransactionInvoiceDetail> InvoiceDetail { get; set; }

        [Ignore]
        public EquipmentFault Fault { get; set; }

        [Ignore]
        public List<EquipmentFault> FaultList { get; set; }

        [Ignore]
        public List<TransactionEquipmentPart> PartList { get; set; }
        #endregion NonStored

        #region Constructor

        /// <summary>
        /// Only the list properties are set here; Fault and Comment stay null until assigned.
        /// </summary>
        public EquipmentService()
        {
            InvoiceDetail = new List<TransactionInvoiceDetail>();
            FaultList = new List<EquipmentFault>();
            PartList = new List<TransactionEquipmentPart>();
        }
        #endregion Constructor

        #region Internal Methods

        internal static string GetCode(long? equipmentServiceID)
        {
            string returnValue = "";
            if (equipmentServiceID != null)
            {
                var data = DataAccess.Database.Find<EquipmentService>(equipmentServiceID);
                if (data != null)
                    returnValue = data.Code;
            }
            return returnValue;
        }

        internal static string GetDescription(long? equipmentServiceID)
        {
            string returnValue = "";
            if (equipmentServiceID != null)
            {
                var data = DataAccess.Database.Find<EquipmentService>(equipmentServiceID);
                if (data != null)
                    returnValue = data.Description;
            }
            return returnValue;
        }

        /// <summary>
        /// Removes every detail on the current stop whose EquipmentService is this object. Equals
        /// is not overridden in this class, so the match is by reference: a detail holding another
        /// instance with the same ID is kept.
        /// </summary>
        internal void RemoveDetail()
        {
            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.RemoveAll(data =>
            {
                return data.EquipmentService != null && data.EquipmentService.Equals(this);
            });
        }

        /// <summary>
        /// Loads all services. With insertBlankLine, a "&lt;None&gt;" entry with ID -1 goes in at
        /// index 0, so real rows start at index 1. The entry is built with initializers, which give
        /// it its own empty lists.
        /// </summary>
        internal static List<EquipmentService> GetList(bool insertBlankLine = false)
        {
            var returnValue = DataAccess.Database.Table<EquipmentService>().ToList();
            if (insertBlankLine)
                returnValue.Insert(0, new EquipmentService()
                {
                    Code = "<None>",
                    Comment = "",
                    Description = "",
                    Fault = null,
                    FaultList = new List<EquipmentFault>(),
                    Hours = 0,
                    ID = -1,
                    InvoiceDetail = new List<TransactionInvoiceDetail>(),
                    PartAmount = 0,
                    PartList = new List<TransactionEquipmentPart>(),
                    Pickup = false
                });
            return returnValue;
        }
        #endregion Internal Methods
    }
}
