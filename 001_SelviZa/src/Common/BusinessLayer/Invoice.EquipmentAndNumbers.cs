/*
 * Persists an invoice's equipment activity and issues invoice numbers, purchase order numbers and
 * rounded totals for it. SaveEquipment walks each stop in Data, inserting a movement transaction
 * for each changed piece of equipment, linking faults and parts to that movement, and updating the
 * master Equipment and EquipmentLoad records. A final pass writes a record-only movement for each
 * service gathered from customer and truck equipment. GetNextInvoiceNumber reads and advances the
 * shared TodaysRouteSettings counter and persists it. The totals properties add sales tax only
 * when the branch does not include it in prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using ssql = SelviZa.Common.DataLayer.Utility.DataAccess;
using System.Diagnostics;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        /// <summary>
        /// True when a transaction header already carries this invoice number; Find returns null
        /// when nothing matches.
        /// </summary>
        bool InvoiceNumberExists(string currentInvoiceNumber)
        {
            return (DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(d => d.InvoiceNumber == currentInvoiceNumber) != null);
        }

        /// <summary>
        /// Same check as InvoiceNumberExists, keyed on the header GUID instead of the number.
        /// </summary>
        bool InvoiceGuidExists(Guid currentGuid)
        {
            return (DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(d => d.GUID == currentGuid) != null);
        }


        

        /// <summary>
        /// Save Equipment Data as a Transaction of type Equipment Movement
        /// </summary>
        void SaveEquipment(MangoDatabase rmLiveDatabase = null)
        {
            var log = Logging.SetupLogging();
            log.Debug(LoggingType.Device, "Save Invoice - Saving Equipment Movement");

            TransactionEquipmentMovement em;

            Equipment currentEquipment;
            EquipmentLoad currentLoad;

            // Collects equipment whose services are written after all stops, so each service
            // becomes one record-only movement.
            var savedEquipment = new List<CustomerEquipmentListItem>();
            // Set after the first stop so TruckEquipment is saved once per invoice however many
            // stops there are.
            var truckEquipmentSaved = false;

            foreach (var stop in this.Data)
            {
                // Update DB and create equipment transactions for Inventory
                foreach (var item in stop.CustomerEquipmentChange)
                {
                    // Get Item
                    currentEquipment = DataAccess.Database.Find<Equipment>(item.EquipmentID);
                    // Equipment missing from the local database is skipped and gets no movement.
                    if (currentEquipment != null)
                    {
                        em = new TransactionEquipmentMovement();
                        em.EquipmentID = item.EquipmentID;
                        em.EquipmentTypeID = currentEquipment.EquipmentTypeID;
                        em.SerialNumber = currentEquipment.SerialNumber;

                        // A missing type leaves code and description empty rather than null.
                        var equipmentType = EquipmentType.Get(currentEquipment.EquipmentTypeID);
                        if (equipmentType != null)
                        {
                            em.EquipmentTypeCode = equipmentType.Code;
                            em.EquipmentTypeDescription = equipmentType.Description;
                        }
                        else
                        {
                            em.EquipmentTypeCode = "";
                            em.EquipmentTypeDescription = "";
                        }
                        
                        em.Location = item.Location;
                        em.TransactionInvoiceHeaderGuid = this.Header.GUID;
                        em.Type = item.Type;
                        em.EquipmentServiceID = null;
                        em.EquipmentFaultID = null;
                        em.EquipmentServiceCode = "";
                        em.EquipmentFaultCode = "";
                        em.MeterID = item.MeterID;
                        em.MeterSerialNumber = item.MeterID == null ? "" : Equipment.GetSerialNumber(item.MeterID);
                        em.ManifoldTankID = item.ManifoldTankID;
                        em.ManifoldTankSerialNumber = item.ManifoldTankID == null ? "" : Equipment.GetSerialNumber(item.ManifoldTankID);
                        // When the primary stop is the placeholder new-customer stop, the route
                        // comes from the header; otherwise it comes from this stop. The same rule
                        // appears in every movement below.
                        em.RouteId = PrimaryStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID ? this.Header.RouteId : stop.CustomerStop.RouteId;
                        em.ScheduledStopID = stop.ScheduledStop == null ? 0 : stop.ScheduledStop.ID;

                        // Every transaction insert gets rmLiveDatabase, while the master Equipment
                        // and EquipmentLoad updates go to DataAccess.Database only.
                        DataAccess.TransactionDatabase.Insert(em, rmLiveDatabase);

                        // Only these three movement types change the master record; for other
                        // types the Update below writes it back with no change.
                        switch (em.Type)
                        {
                            case EquipmentMovementType.PickUpFromCustomer:
                                currentEquipment.Location = item.Location;
                                break;
                            case EquipmentMovementType.MeterChanged:
                                currentEquipment.MeterID = item.MeterID;
                                break;
                            case EquipmentMovementType.ManifoldTankChanged:
                                currentEquipment.ManifoldTankID = item.ManifoldTankID;
                                break;
                        }

                        DataAccess.Database.Update(currentEquipment);
                    }
                }

                // Save Work Time
                foreach (var r in stop.WorkTime)
                {
                    DataAccess.TransactionDatabase.Insert(r, rmLiveDatabase);
                }

                // Update DB and create equipment transactions for Customer
                foreach (var item in stop.CustomerEquipment.Where(data => !(data.CurrentType == data.OriginalType)))
                {
                    // Get Item
                    currentEquipment = DataAccess.Database.Find<Equipment>(item.EquipmentID);
                    if (currentEquipment != null)
                    {
                        em = new TransactionEquipmentMovement();
                        em.EquipmentID = item.EquipmentID;
                        // Unlike the change list above, the type ID comes from the list item,
                        // while the type code and description still come from the stored
                        // equipment's type.
                        em.EquipmentTypeID = item.EquipmentTypeID;
                        em.SerialNumber = currentEquipment.SerialNumber;

                        var equipmentType = EquipmentType.Get(currentEquipment.EquipmentTypeID);
                        if (equipmentType != null)
                        {
                            em.EquipmentTypeCode = equipmentType.Code;
                            em.EquipmentTypeDescription = equipmentType.Description;
                        }
                        else
                        {
                            em.EquipmentTypeCode = "";
                            em.EquipmentTypeDescription = "";
                        }

                        em.Location = item.Location;
                        em.TransactionInvoiceHeaderGuid = this.Header.GUID;
                        em.Type = item.CurrentType;
                        // The movement comment is taken from the first service only.
                        em.Comment = item.Services.Count > 0 ? item.Services[0].Comment : "";
                        em.MeterID = item.MeterId;
                        em.MeterSerialNumber = item.MeterId == null ? "" : Equipment.GetSerialNumber(item.MeterId);
                        em.ManifoldTankID = item.ManifoldTankId;
                        em.ManifoldTankSerialNumber = item.ManifoldTankId == null ? "" : Equipment.GetSerialNumber(item.ManifoldTankId);
                        em.RouteId = PrimaryStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID ? this.Header.RouteId : stop.CustomerStop.RouteId;
                        em.ScheduledStopID = item.ScheduledStopID;

                        // The exchange fields stay unset when no exchange ID is given or the
                        // exchanged equipment cannot be found.
                        if (item.ExchangeEquipmentID != null)
                        {
                            var equipment = DataAccess.Database.Find<Equipment>(item.ExchangeEquipmentID.Value);
                            if (equipment != null)
                            {
                                em.ExchangedEquipmentID = item.ExchangeEquipmentID;
                                em.ExchangeEquipmentSerialNumber = Equipment.GetSerialNumber(item.ExchangeEquipmentID);
                                em.ExchangeEquipmentTypeID = equipment.EquipmentTypeID;
                            }
                        }
                        

                        DataAccess.TransactionDatabase.Insert(em, rmLiveDatabase);

                        // if equipment.Services.Count > 0 then save service related data in invoice
                        if (item.Services.Count > 0)
                        {
                            // Save Equipment Faults such as damage codes etc..
                            foreach (var fault in item.Services[0].FaultList)
                            {
                                var tef = new TransactionEquipmentFault
                                {
                                    EquipmentFaultId = fault.ID,
                                    TransactionEquipmentMovementGuid = em.GUID
                                };
                                DataAccess.TransactionDatabase.Insert(tef, rmLiveDatabase);
                            }
                            // Save Equipment Parts
                            foreach (var part in item.Services[0].PartList)
                            {
                                part.TransactionEquipmentMovementGuid = em.GUID;
                                DataAccess.TransactionDatabase.Insert(part, rmLiveDatabase);
                            }
                        }

                        // Marks the equipment as installed at this stop on the invoice's
                        // transaction date.
                        currentEquipment.CustomerStopID = stop.CustomerStop.ID;
                        currentEquipment.InstallDate = Header.TransactionDate;
                        currentEquipment.Location = em.Location;
                        DataAccess.Database.Update(currentEquipment);

                        // Update the load item
                        try
                        {
                            // Any exception from this lookup or update is logged and the save
                            // carries on.
                            var loadItem = DataAccess.Database.Get<EquipmentLoad>(data => data.EquipmentID == currentEquipment.ID);
                            loadItem.Status = EquipmentLoadStatus.INSTALLED;
                            DataAccess.Database.Update(loadItem);
                        }
                        catch (Exception ex)
                        {
                            logging.Error(LoggingType.Database, "Error updating truck equipment to INSTALLED", ex);
                        }

                        // A second lookup of the load record, by the equipment ID as key, also
                        // sets INSTALLED if a record is found.
                        currentLoad = DataAccess.Database.Find<EquipmentLoad>(currentEquipment.ID);
                        if (currentLoad != null)
                        {
                            currentLoad.Status = EquipmentLoadStatus.INSTALLED;
                            DataAccess.Database.Update(currentLoad);
                        }
                    }
                }

                // Save equipment data for equipment that was on customer stop but no longer
                foreach (var item in TruckEquipment.Where(data => !truckEquipmentSaved && !(data.CurrentType == data.OriginalType)))
                {
                    // Get Item
                    currentEquipment = DataAccess.Database.Find<Equipment>(item.EquipmentID);
                    if (currentEquipment != null)
                    {
                        em = new TransactionEquipmentMovement();
                        em.EquipmentID = item.EquipmentID;
                        em.EquipmentTypeID = item.EquipmentTypeID;
                        em.SerialNumber = currentEquipment.SerialNumber;

                        var equipmentType = EquipmentType.Get(currentEquipment.EquipmentTypeID);
                        if (equipmentType != null)
                        {
                            em.EquipmentTypeCode = equipmentType.Code;
                            em.EquipmentTypeDescription = equipmentType.Description;
                        }
                        else
                        {
                            em.EquipmentTypeCode = "";
                            em.EquipmentTypeDescription = "";
                        }

                        em.Location = item.Location;
                        em.TransactionInvoiceHeaderGuid = this.Header.GUID;
                        em.Type = item.CurrentType;
                        em.RouteId = PrimaryStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID ? this.Header.RouteId : stop.CustomerStop.RouteId;
                        em.ScheduledStopID = stop.ScheduledStop == null ? 0 : stop.ScheduledStop.ID;

                        DataAccess.TransactionDatabase.Insert(em, rmLiveDatabase);

                        // if equipment.Services.Count > 0 then save service related data in invoice
                        if (item.Services.Count > 0)
                        {
                            // Save Equipment Faults such as damage codes etc..
                            foreach (var fault in item.Services[0].FaultList)
                            {
                                var tef = new TransactionEquipmentFault
                                {
                                    EquipmentFaultId = fault.ID,
                                    TransactionEquipmentMovementGuid = em.GUID
                                };
                                DataAccess.TransactionDatabase.Insert(tef, rmLiveDatabase);
                            }
                            // Save Equipment Parts
                            foreach (var part in item.Services[0].PartList)
                            {
                                part.TransactionEquipmentMovementGuid = em.GUID;
                                DataAccess.TransactionDatabase.Insert(part, rmLiveDatabase);
                            }
                        }

                        // Detaches the equipment from any customer: it no longer has a stop, an
                        // install date or a location.
                        currentEquipment.CustomerStopID = null;
                        currentEquipment.InstallDate = null;
                        currentEquipment.Location = "";
                        DataAccess.Database.Update(currentEquipment);

                        // Record new equipment load item
                        var eq = new EquipmentLoad();
                        eq.Status = EquipmentLoadStatus.NONE;
                        eq.EquipmentID = currentEquipment.ID;
                        eq.EquipmentTypeDescription = em.EquipmentTypeDescription;
                        eq.EquipmentTypeID = currentEquipment.EquipmentTypeID;
                        eq.SerialNumber = currentEquipment.SerialNumber;
                        eq.CustomerStopID = stop.CustomerStop.ID;
                        eq.Driver = true;
                        eq.Checker = true;
                        DataAccess.Database.Insert(eq);
                    }
                }

                truckEquipmentSaved = true;

                // Add services to list of those on customer site to save below
                var modList = stop.CustomerEquipment.Where(data => data.Services.Any()).ToList();
                savedEquipment.AddRange(modList);
            }

            // Truck equipment with services is added once, after all stops.
            var truckMods = TruckEquipment.Where(data => data.Services.Any()).ToList();
            savedEquipment.AddRange(truckMods);

            foreach (var eq in savedEquipment)
            {
                // One RecordOnlyService movement per service. For example, an item with two
                // services yields two movements, each with its own faults and parts.
                for (int x = 0; x < eq.Services.Count; x++)
                {
                    em = new TransactionEquipmentMovement();
                    em.EquipmentID = eq.EquipmentID;
                    em.EquipmentServiceID = eq.Services[x].ID;
                    // A service without a Fault gets a null fault ID, and the fault code is then
                    // looked up from that null.
                    em.EquipmentFaultID = eq.Services[x].Fault != null ? eq.Services[x].Fault.ID : (long?)null;
                    em.Comment = eq.Services[x].Comment;

                    var equipmentType = EquipmentType.Get(eq.EquipmentTypeID);
                    if (equipmentType != null)
                    {
                        em.EquipmentTypeCode = equipmentType.Code;
                        em.EquipmentTypeDescription = equipmentType.Description;
                    }
                    else
                    {
                        em.EquipmentTypeCode = "";
                        em.EquipmentTypeDescription = "";
                    }
                    
                    em.EquipmentTypeID = eq.EquipmentTypeID;
                    // The serial number is looked up by ID here, since this loop does not load the
                    // Equipment record.
                    em.SerialNumber = Equipment.GetSerialNumber(eq.EquipmentID);

                    em.TransactionInvoiceHeaderGuid = this.Header.GUID;
                    em.Type = EquipmentMovementType.RecordOnlyService;
                    em.EquipmentServiceCode = EquipmentService.GetCode(em.EquipmentServiceID);
                    em.EquipmentFaultCode = EquipmentFault.GetCode(em.EquipmentFaultID);
                    // When the stop is not the new-customer stop, the route and scheduled stop
                    // come from the list item, not from a stop.
                    em.RouteId = PrimaryStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID ? this.Header.RouteId : eq.RouteId;
                    em.ScheduledStopID = eq.ScheduledStopID;
                    DataAccess.TransactionDatabase.Insert(em, rmLiveDatabase);

                    // Save Equipment Faults such as damage codes etc..
                    foreach (var fault in eq.Services[x].FaultList)
                    {
                        var tef = new TransactionEquipmentFault
                        {
                            EquipmentFaultId = fault.ID,
                            TransactionEquipmentMovementGuid = em.GUID
                        };
                        DataAccess.TransactionDatabase.Insert(tef, rmLiveDatabase);
                    }
                    // Save Equipment Parts
                    foreach (var part in eq.Services[x].PartList)
                    {
                        part.TransactionEquipmentMovementGuid = em.GUID;
                        DataAccess.TransactionDatabase.Insert(part, rmLiveDatabase);
                    }
                }
            }

            log.Debug(LoggingType.Device, "Save Invoice - Saved Equipment Movement");
        }

        /// <summary>
        /// Returns the current counter formatted with the branch mask and, when increment is true,
        /// then advances the shared counter. For example, counter 41 with mask "000000" returns
        /// "000041" and leaves 42 stored. With increment false it only peeks at the next number.
        /// </summary>
        internal static string GetNextInvoiceNumber(bool increment = true)
        {
            logging.Debug(LoggingType.Device, "GetNextInvoiceNumber - Start");
            logging.Debug(LoggingType.Device, "GetNextInvoiceNumber - Increment: " + (increment ? "True" : "False"));

            // The caller's stack is logged so that every number taken from the counter can be
            // traced to its caller.
            var currentStackTrace = new StackTrace();
            logging.Debug(LoggingType.Device, "GetNextInvoiceNumber - Call Stack:" + Environment.NewLine + currentStackTrace);

            string currentInvoice;

            // Formatting happens before the increment, so the value returned is always the number
            // before the counter moved on.
            currentInvoice = ssql.TodaysRouteSettings.NextInvoiceNumber.ToString(ssql.BranchSettings.InvoiceNumberMask);

            // Just increment
            if (increment)
            {
                // With database logging on, the in-memory and stored counters are both logged so
                // any difference between them shows up.
                if (ssql.HandheldClassSettings.LogToDatabase)
                   logging.Debug(LoggingType.Device, "GetNextInvoiceNumber Increment - Start" + Environment.NewLine + "Object Value: " +  ssql.TodaysRouteSettings.NextInvoiceNumber.ToString(ssql.BranchSettings.InvoiceNumberMask) 
                       + Environment.NewLine +  "Database Value: " + ssql.Database.Table<TodaysRoute>().Single().NextInvoiceNumber.ToString(ssql.BranchSettings.InvoiceNumberMask));

                try
                {
                    // The in-memory settings object is changed first and then written back by the
                    // Update below.
                    ssql.TodaysRouteSettings.NextInvoiceNumber = ssql.TodaysRouteSettings.NextInvoiceNumber + 1;
                        // When a wizard new customer is being invoiced on the new-customer stop,
                        // the new-customer count is advanced along with the invoice number.
                        if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && QuickEntryInvoice.Instance.CustomerInvoice.Header.CustomerStopID == DataAccess.HandheldClassSettings.NewCustomerStopID)
                            DataAccess.TodaysRouteSettings.NewCustomerCount++; // Need another new customer number inclement
                    
                    // If this write throws, the error is logged and swallowed, and the number
                    // already formatted is still returned.
                    ssql.Database.Update(ssql.TodaysRouteSettings);

                   
                }
                catch (Exception ex)
                {
                    logging.Error(LoggingType.Device, "Error in GetNextInvoiceNumber", ex);
                }

                if (ssql.HandheldClassSettings.LogToDatabase)
                    logging.Debug(LoggingType.Device, "GetNextInvoiceNumber Increment - End" + Environment.NewLine + "Object Value: " + ssql.TodaysRouteSettings.NextInvoiceNumber.ToString(ssql.BranchSettings.InvoiceNumberMask) 
                        + Environment.NewLine + "Database Value: " +  ssql.Database.Table<TodaysRoute>().Single().NextInvoiceNumber.ToString(ssql.BranchSettings.InvoiceNumberMask));

               
            }

            logging.Debug(LoggingType.Device, "GetNextInvoiceNumber Return Value: " + currentInvoice);
            logging.Debug(LoggingType.Device, "GetNextInvoiceNumber - End");

            return currentInvoice;
        }

        /// <summary>
        /// Returns the empty string when the customer uses its own purchase order number. Otherwise
        /// a class-specific number wins: slots 1, 2 and 3 are tried in order against the product's
        /// class. Failing that, the first slot with no class and a non-empty number is used. For
        /// example, product class 7 with slot 1 at class 5 and slot 2 at class 7 gives
        /// PurchaseOrderNumber2.
        /// </summary>
        public string GetPurchaseOrderNumber(Product product)
        {
            string result = "";

            try
            {
                if (!Customer.UseCustomerPurchaseOrderNumber)
                {
                    // A null product skips every class match and goes straight to the slots that
                    // have no class.
                    if ((PrimaryStop.CustomerStop.PurchaseOrderProductClassID1 != null) && (product != null))
                    {
                        if (product.ProductClassID == PrimaryStop.CustomerStop.PurchaseOrderProductClassID1.Value)
                        {
                            result = PrimaryStop.CustomerStop.PurchaseOrderNumber1;
                            return result;
                        }
                    }
                    if ((PrimaryStop.CustomerStop.PurchaseOrderProductClassID2 != null) && (product != null))
                    {
                        if (product.ProductClassID == PrimaryStop.CustomerStop.PurchaseOrderProductClassID2.Value)
                        {
                            result = PrimaryStop.CustomerStop.PurchaseOrderNumber2;
                            return result;
                        }
                    }

                    if ((PrimaryStop.CustomerStop.PurchaseOrderProductClassID3 != null) && (product != null))
                    {
                        if (product.ProductClassID == PrimaryStop.CustomerStop.PurchaseOrderProductClassID3.Value)
                        {
                            result = PrimaryStop.CustomerStop.PurchaseOrderNumber3;
                            return result;
                        }
                    }

                    // Fallback: a number with no product class applies to any product, and only
                    // the first such non-empty slot is used.
                    if ((PrimaryStop.CustomerStop.PurchaseOrderProductClassID1 == null) && (PrimaryStop.CustomerStop.PurchaseOrderNumber1.Length > 0))
                    {
                        result = PrimaryStop.CustomerStop.PurchaseOrderNumber1;
                    }

                    else if ((PrimaryStop.CustomerStop.PurchaseOrderProductClassID2 == null) && (PrimaryStop.CustomerStop.PurchaseOrderNumber2.Length > 0))
                    {
                        result = PrimaryStop.CustomerStop.PurchaseOrderNumber2;
                    }

                    else if ((PrimaryStop.CustomerStop.PurchaseOrderProductClassID3 == null) && (PrimaryStop.CustomerStop.PurchaseOrderNumber3.Length > 0))
                    {
                        result = PrimaryStop.CustomerStop.PurchaseOrderNumber3;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here is logged and the empty result is returned.
                var logging = Logging.SetupLogging();
                logging.Error(LoggingType.Database, "Error getting po number, returning blank", ex);
              
            }

            return result;
        }


        public decimal InvoiceTotal
        {
            get
            {
                // Sales tax is added on top only when branch prices exclude it. The sum is rounded
                // to the branch's decimals with midpoints away from zero, so 12.345 at two
                // decimals gives 12.35.
                return Decimal.Round(Total(TotalType.TotalIncludingGST) + (DataAccess.BranchSettings.SalesTaxInclusive ? 0 : Total(TotalType.ExcludingSalesTax)), DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }
        }

        public decimal NewAccountBalance
        {
            get
            {
                // Starts from the header's account balance and adds this invoice's totals,
                // including the less-discount total and any sales tax that is not in the prices.
                // It then takes off the payment discount and rounds the same way as InvoiceTotal.
                return Decimal.Round(Header.AccountBalance + Total(TotalType.TotalIncludingGST) + Total(TotalType.TotalIncludingGSTLessDiscount)
                    + (DataAccess.BranchSettings.SalesTaxInclusive ? 0 : Total(TotalType.ExcludingSalesTax)) - Header.PaymentDiscount, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }
        }
    }
}
