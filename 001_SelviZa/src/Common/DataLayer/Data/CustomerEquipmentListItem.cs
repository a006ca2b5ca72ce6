/*
 * Holds one piece of customer equipment as shown in a list, with its original and current movement
 * type, cycle counter readings, fill level and the services recorded against it. The cycle product
 * is loaded from the database on first read and then cached. Each AddService overload loads a
 * service row by ID and attaches fault, part and comment data to it. It then registers that same
 * object with the current stop of the QuickEntryInvoice singleton's customer invoice and with this
 * item's own service list, so both hold it.
 */
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;
using System;
using System.Collections.Generic;

namespace SelviZa.Common.DataLayer.Data
{
    public class CustomerEquipmentListItem
    {
        /// <summary>
        /// Cache behind CycleProduct; it stays null until a lookup succeeds.
        /// </summary>
        private Product cycleProduct;

        #region Public Members

        public long EquipmentID { get; set; }
        public long? EquipmentTypeID { get; set; }
        public long? EquipmentStyleID { get; set; }
        public EquipmentMovementType OriginalType { get; set; }
        public EquipmentMovementType CurrentType { get; set; }
        public long? ExchangeEquipmentID { get; set; }
        public string Location { get; set; }
        public decimal LastCycleCount { get; set; }
        public bool UpdateLastCount { get; set; }
        public decimal CycleRollover { get; set; }
        public decimal FreeCycles { get; set; }
        public DateTime? CyclesLastReadDate { get; set; }
        public decimal CyclesRead { get; set; }
        public long? CycleProductID { get; set; }
        public bool CycleUseMultiplier { get; set; }
        public decimal CycleMultiplier { get; set; }
        public int? CylinderCount { get; set; }
        public int Capacity { get; set; }
        public int PercentFull { get; set; }
        public DateTime? PercentFullRecordDate { get; set; }
        public bool ShowRolloverWarning { get; set; } = true;
        /// <summary>
        /// Lazily loads the product for CycleProductID with Find and keeps it. A null ID or a
        /// missing row returns null, and the lookup is tried again on the next read. Once a product
        /// is cached, later changes to CycleProductID do not reload it.
        /// </summary>
        public Product CycleProduct
        {
            get
            {
                if (cycleProduct == null)
                {
                    if (CycleProductID != null)
                    {
                        cycleProduct = DataAccess.Database.Find<Product>(CycleProductID.Value);
                    }
                }
                return cycleProduct;
            }
        }
        public long? ManifoldTankId { get; set; }
        public long? MeterId { get; set; }
        public string RouteId { get; set; }
        public long ScheduledStopID { get; set; }
        public long? ContractId { get; set; }
        /// <summary>
        /// Returns the private list itself rather than a new list, so changes made through it act
        /// on the same list the AddService overloads append to.
        /// </summary>
        public List<EquipmentService> Services
        {
            get
            {
                return services;
            }
        }

        #endregion Public Members

        #region Implementation

        /// <summary>
        /// Turns CurrentType into display text: both ExchangedIn and ExchangedOut give "Exchanged",
        /// and any value without a case gives an empty string. The cases spell out the full
        /// namespace because, inside this class, this method's name hides the enum type's name.
        /// </summary>
        public string EquipmentMovementType()
        {
            string returnValue = "";
            switch (CurrentType)
            {
                case SelviZa.Data.Enum.EquipmentMovementType.OnCustomer:
                    returnValue = "On Customer";
                    break;

                case SelviZa.Data.Enum.EquipmentMovementType.ExchangedIn:
                case SelviZa.Data.Enum.EquipmentMovementType.ExchangedOut:
                    returnValue = "Exchanged";
                    break;

                case SelviZa.Data.Enum.EquipmentMovementType.Installed:
                    returnValue = "Installed";
                    break;

                case SelviZa.Data.Enum.EquipmentMovementType.Sold:
                    returnValue = "Sold";
                    break;

                case SelviZa.Data.Enum.EquipmentMovementType.Uninstalled:
                    returnValue = "Uninstalled";
                    break;

                case SelviZa.Data.Enum.EquipmentMovementType.Available:
                    returnValue = "Available";
                    break;
            }
            return returnValue;
        }
        #endregion
        /// <summary>
        /// Backing list for Services, created with the object so AddService can append without a
        /// null check.
        /// </summary>
        private List<EquipmentService> services = new List<EquipmentService>();

        /// <summary>
        /// Ignore keeps this list out of the SQLite table mapping; it starts empty and nothing in
        /// this class adds to it.
        /// </summary>
        [Ignore]
        public List<CustomerEquipmentListItem> ManifoldTanks { get; set; } = new List<CustomerEquipmentListItem>();

        /// <summary>
        /// Does nothing when the service ID is null or no row has that ID. Otherwise it sets the
        /// single Fault only if a fault ID was given, overwrites Comment, and adds the service to
        /// the current stop before adding it to this item's list.
        /// </summary>
        internal void AddService(long? equipmentServiceID, long? equipmentFaultID, string comment)
        {
            if (equipmentServiceID != null)
            {
                var service = DataAccess.Database.Find<EquipmentService>(equipmentServiceID);
                if (service != null)
                {
                    if (equipmentFaultID != null)
                        service.Fault = DataAccess.Database.Find<EquipmentFault>(equipmentFaultID);
                    service.Comment = comment;
                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(service);
                    services.Add(service);
                }
            }
        }

        /// <summary>
        /// Same as the single-fault overload, but also appends the given parts to the service's
        /// PartList; a null or empty part list leaves PartList unchanged.
        /// </summary>
        internal void AddService(long? equipmentServiceID, long? equipmentFaultID, List<TransactionEquipmentPart> partList, string comment)
        {
            if (equipmentServiceID != null)
            {
                var service = DataAccess.Database.Find<EquipmentService>(equipmentServiceID);
                if (service != null)
                {
                    if (equipmentFaultID != null)
                        service.Fault = DataAccess.Database.Find<EquipmentFault>(equipmentFaultID);
                    if (partList != null && partList.Count > 0)
                        service.PartList.AddRange(partList);
                    service.Comment = comment;
                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(service);
                    services.Add(service);
                }
            }
        }

        /// <summary>
        /// Variant for several faults: each ID in selectedFaultIds is looked up and appended to
        /// FaultList in array order, so a repeated ID is appended twice. Fault itself is not set
        /// here.
        /// </summary>
        internal void AddService(long? equipmentServiceID, long[] selectedFaultIds, List<TransactionEquipmentPart> partList, string comment)
        {
            if (equipmentServiceID != null)
            {
                var service = DataAccess.Database.Find<EquipmentService>(equipmentServiceID);
                if (service != null)
                {
                    if (selectedFaultIds != null)
                    {
                        foreach(long id in selectedFaultIds)
                            service.FaultList.Add(DataAccess.Database.Find<EquipmentFault>(id));
                    }
                    if (partList != null && partList.Count > 0)
                        service.PartList.AddRange(partList);
                    service.Comment = comment;
                    // The stop and this item receive the same service object, so later edits to it
                    // show in both.
                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(service);
                    services.Add(service);
                }
            }
        }
    }
}
