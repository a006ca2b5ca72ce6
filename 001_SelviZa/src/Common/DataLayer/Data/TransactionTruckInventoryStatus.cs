/*
 * Keeps a per-product snapshot of truck stock and of the quantity committed to open stops, and
 * sends it, with equipment status, to an upload database. CalculateStartingInventory rebuilds the
 * snapshot in the transaction database from the truck status helper. The status transfer rebuilds
 * it again, adds committed quantities from the default products of scheduled stops that have no
 * invoice header, writes it to the upload database and stores the same rows back with their new
 * IDs. The equipment transfer copies every equipment load that is not in the LoadedForRoute state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Presentation;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionTruckInventoryStatus : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }
        public string ProductCode { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Starts at 0 and changes only by adding stop quantities in PrepareDataForTransfer.
        /// </summary>
        public decimal QuantityCommitted { get; set; }
        
        [Indexed]
        public bool Transferred { get; set; } = false;

        /// <summary>
        /// Clears the table in the transaction database before inserting one row per item from
        /// GetTruckStatusData(true, true), so repeated calls never stack rows; no transaction is
        /// opened here.
        /// </summary>
        internal static void CalculateStartingInventory()
        {
            DataAccess.TransactionDatabase.DeleteAll<TransactionTruckInventoryStatus>();

            var truckStatusHelper = new TruckStatusHelper();
            var data = truckStatusHelper.GetTruckStatusData(true, true);

            DataAccess.TransactionDatabase.InsertAll(data.Select(item => new TransactionTruckInventoryStatus()
            {
                ProductCode = item.Code,
                Quantity = item.Quantity,
                QuantityCommitted = 0
            }));
        }

        /// <summary>
        /// Does nothing when the helper returns no items, even if stops have default products. Each
        /// transaction is begun only if it is not already open, and it is committed or rolled back
        /// only if it was begun here; errors are logged and not rethrown.
        /// </summary>
        internal static void PrepareDataForTransfer(MangoDatabase database)
        {
            bool rt = false;
            bool mainInTransaction = false;
            bool dbInTransaction = false;

            var truckStatusHelper = new TruckStatusHelper();
            var truckStatusData = truckStatusHelper.GetTruckStatusData(true, true, true);

            var statusData = truckStatusData.Select(item => new TransactionTruckInventoryStatus()
            {
                ProductCode = item.Code,
                Quantity = item.Quantity,
                QuantityCommitted = 0
            }).ToList();

            if (statusData.Count > 0)
            {
                try
                {
                    if (!DataAccess.TransactionDatabase.IsInTransaction)
                    {
                        mainInTransaction = true;
                        DataAccess.TransactionDatabase.BeginTransaction();
                    }
                    if (!database.IsInTransaction)
                    {
                        dbInTransaction = true;
                        database.BeginTransaction();
                    }

                    // Scheduled stops are read from the main database, which this method never
                    // places in a transaction.
                    var stops = DataAccess.Database.Table<ScheduledStop>().Where(data => data.TransactionInvoiceHeaderID == null).ToList();

                    foreach (var stop in stops)
                    {
                        var customerStop = CustomerStop.Get(stop.CustomerStopID);

                        List<DefaultProductListItem> defaultProducts = new List<DefaultProductListItem>();

                        // For a stop with a delivery order, the order's Standard products form the
                        // base list.
                        if (stop.DeliveryOrderID != null)
                        {
                            var deliveryDefaultProducts = DefaultProductListItem.Load(null, stop.DeliveryOrder, false);

                            defaultProducts = deliveryDefaultProducts.Where(data => data.Product.Type == ProductType.Standard).ToList();

                            if (!DataAccess.HandheldClassSettings.DontShowDefaultProductsOnDeliveryOrder)
                            {
                                // doAdd is true when the order already has Standard products;
                                // customer defaults appended in that case get quantity 0, so the
                                // Quantity != 0 test below skips them.
                                bool doAdd = defaultProducts.Count > 0;

                                var customerDefaultProducts = DefaultProductListItem.Load(null, customerStop, doAdd, true);

                                foreach (DefaultProductListItem item in customerDefaultProducts)
                                {
                                    // A customer product already in the list by ProductID is
                                    // skipped unless duplicates are allowed. The match tests the
                                    // customer item's own type, so a customer item whose product
                                    // is not Standard finds no match and is added, then dropped by
                                    // the Standard check below.
                                    if ((DataAccess.HandheldClassSettings.AllowDuplicateDefaultProducts) ||
                                         defaultProducts.Find(data => (data.ProductID == item.ProductID) && (item.Product.Type == ProductType.Standard)) == null)
                                    {
                                        if (doAdd)
                                        {
                                            item.Quantity = 0;
                                        }

                                        defaultProducts.Add(item);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a delivery order, only the customer's own default products
                            // count.
                            defaultProducts = DefaultProductListItem.Load(null, customerStop, false, false);
                        }

                        foreach (DefaultProductListItem item in defaultProducts)
                        {
                            // Only Standard, inventory-tracked products with a non-zero quantity
                            // add to the commitment; a negative quantity lowers it.
                            if ((item.Product.Type == ProductType.Standard) && (!item.Product.NonInventoryProduct) && (item.Quantity != 0))
                            {
                                // Matches codes by ordinal, case-sensitive comparison. For
                                // example, a row for code A with Quantity 10 and stops needing 3
                                // and 2 ends with QuantityCommitted 5, while a code B that is not
                                // on the truck but is needed 4 times gets a new row with Quantity
                                // 0 and QuantityCommitted 4.
                                var T = statusData.Find(data => data.ProductCode.Equals(item.Product.Code));
                                if (T != null)
                                {
                                    T.QuantityCommitted = T.QuantityCommitted + item.Quantity;
                                }
                                else
                                {
                                    T = new TransactionTruckInventoryStatus();
                                    T.ProductCode = item.Product.Code;
                                    T.QuantityCommitted = item.Quantity;
                                    statusData.Add(T);
                                }
                            }
                        }
                    }

                    // Inserting into the upload database gives each object a new ID; the snapshot
                    // in the transaction database is then replaced by the same rows with that ID.
                    database.InsertAll(statusData);
                    // When the transaction was begun here, the delete and re-insert run inside it,
                    // so a failure rolls back to the previous snapshot.
                    DataAccess.TransactionDatabase.DeleteAll<TransactionTruckInventoryStatus>();
                    foreach (var status in statusData)
                    {
                        DataAccess.TransactionDatabase.InsertWithId(status);
                    }

                    rt = true;
                }
                catch (Exception error)
                {
                    SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Technical, "Error in TransactionTruckInventoryStatus::PrepareDataForTransfer", error, true);
                    rt = false;
                }

                if (rt)
                {
                    // The transaction database commits before the upload database; each is skipped
                    // when a caller already held its transaction.
                    if ((mainInTransaction) && (DataAccess.TransactionDatabase.IsInTransaction))
                    {
                        DataAccess.TransactionDatabase.Commit();
                    }
                    if ((dbInTransaction) && (database.IsInTransaction))
                    {
                        database.Commit();
                    }
                }
                else
                {
                    if ((mainInTransaction) && (DataAccess.TransactionDatabase.IsInTransaction))
                    {
                        DataAccess.TransactionDatabase.Rollback();
                    }
                    if ((dbInTransaction) && (database.IsInTransaction))
                    {
                        database.Rollback();
                    }
                }
            }
        }
    }

    public class TransactionTruckEquipmentStatus : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }
        public string SerialNumber { get; set; }
        public EquipmentLoadStatus Status { get; set; }

        /// <summary>
        /// Builds one row per equipment load whose status is not LoadedForRoute, copying the serial
        /// number and status, and inserts the rows into the upload database. The main database is
        /// only read, so nothing there is marked, and each call inserts rows for the same loads
        /// again.
        /// </summary>
        internal static void PrepareDataForTransfer(MangoDatabase database)
        {
            bool rt = false;
            bool dbInTransaction = false;

            var statusData = new List<TransactionTruckEquipmentStatus>();

            var equipment = DataAccess.Database.Table<EquipmentLoad>().Where(data => data.Status != EquipmentLoadStatus.LoadedForRoute).ToList();

            // When there are no loads to report, no transaction is opened and nothing is inserted.
            if (equipment.Count > 0)
            {
                try
                {
                    if (!database.IsInTransaction)
                    {
                        dbInTransaction = true;
                        database.BeginTransaction();
                    }

                    foreach (EquipmentLoad data in equipment)
                    {
                        TransactionTruckEquipmentStatus T = new TransactionTruckEquipmentStatus();
                        T.SerialNumber = data.SerialNumber;
                        T.Status = data.Status;
                        statusData.Add(T);
                    }

                    database.InsertAll(statusData);

                    rt = true;
                }
                catch (Exception error)
                {
                    SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Technical, "Error in TransactionTruckEquipmentStatus::PrepareDataForTransfer", error, true);
                    rt = false;
                }

                if (rt)
                {
                    if ((dbInTransaction) && (database.IsInTransaction))
                    {
                        database.Commit();
                    }
                }
                else
                {
                    if ((dbInTransaction) && (database.IsInTransaction))
                    {
                        database.Rollback();
                    }
                }
            }
        }
    }
}
