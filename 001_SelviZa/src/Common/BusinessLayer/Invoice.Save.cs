/*
 * Saves an invoice and everything attached to it as one unit across up to three databases: the
 * main database, the transaction database and, when the RMLive module is on, an RMLive database
 * opened at the start. Header totals, timestamps and a unique invoice number and GUID are settled
 * first, because every payment, detail, PAR, survey and note row copies Header.GUID,
 * Header.RouteId or Header.InvoiceNumber. After that, transactions begin and the writes run in a
 * fixed order: header, payments, open items, credit cards, then each stop's data, then
 * invoice-level records, customer balances and RMLive transfer data. All three databases are
 * committed together at the end, or rolled back on a duplicate number or any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SQLite;
using TransactionPar = SelviZa.Common.DataLayer.Data.TransactionPAR;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        #region Header

        /// <summary>
        /// Returns true only after all commits succeed; errors are logged and reported as false,
        /// never thrown. updateEndTime controls whether today's route times move,
        /// skipRemainingStops suppresses copying delivery address rows, and a null qtyOnTruck means
        /// the truck quantity is looked up.
        /// </summary>
        public bool Save(bool updateEndTime = true, bool skipRemainingStops = false,
                         decimal? qtyOnTruck = null) {
            logging.Debug(LoggingType.Database, "Save Invoice - Begin");

            var returnVal = false;
            var duplicateInvoice = false;
            // Sums only the nonzero payment amounts, which are the ones actually inserted below.
            // The balance update near the end subtracts this total.
            decimal paymentsOnThisInvoice = 0;

            // This list is created once for the whole method and is cleared after each stop's
            // PAR records are inserted, so each InsertAll gets only the current stop's records.
            var parsForInsert = new List<TransactionPar>();
            // Reassigned at the top of each stop's pass. Every row written for that stop takes its
            // route id from here.
            var stopRouteId = "";

            TransactionPar transactionPar;

            // The RMLive database handle. It stays null when the module is off or no name ever
            // appears. Every Insert(..., database) call receives it, and all RMLive-only steps
            // check it for null.
            MangoDatabase database = null;
            if (DataAccess.HandheldClassSettings.RMLiveModule) {
                var count = 0;
                logging.Debug(LoggingType.Database, "Before Open RMLive Database");
                // Polls up to 500 times with a 20 ms sleep, so it waits at most about 10 seconds
                // for rmliveDatabaseName to be filled. It stops as soon as the name is non-empty.
                while (rmliveDatabaseName == "" && count < 500) {
                    logging.Debug(LoggingType.Database, "Waiting To Open RMLive Database");
                    System.Threading.Thread.Sleep(20);
                    count++;
                }
                // If the name is still empty after the wait, the save goes ahead with database
                // left null. Nothing is then sent to RMLive, and only a debug line records it.
                if (rmliveDatabaseName.Length > 0) {
                    database = new MangoDatabase(rmliveDatabaseName, MangoDatabase.DatabaseType.RMLive);
                    logging.Debug(LoggingType.Database, "After Open RMLive Database");
                }
                else {
                    logging.Debug(LoggingType.Database, "Unable to create RMLive database in Invoice.Save");
                }
            }

            // This outer try catches failures before any transaction begins, such as in header
            // setup or number lookups. They are logged and the method returns false, with nothing
            // to roll back.
            try {
                if (string.IsNullOrWhiteSpace(Header.DriverInitials)) {
                    try {
                        // Fills blank driver initials from today's route settings. If reading
                        // those settings throws, the header gets "UNK" and the save continues.
                        Header.DriverInitials = DataAccess.TodaysRouteSettings.DriverEmployeeInitials;
                    }
                    catch (Exception ex) {
                        logging.Error(LoggingType.General, "Missing today's route table when trying to fix employee initials on invoice save!", ex, false);
                        Header.DriverInitials = "UNK";
                    }
                }

                // One timestamp serves both the invoice date and the route start and end times set
                // below.
                Header.TransactionDate = DateHelper.CurrentTime;
                // Amount and Tax are stored separately. The customer balance change near the end
                // is Amount + Tax minus payments.
                Header.Amount = Total(TotalType.Net);
                Header.Tax = Total(TotalType.Tax);
                // Only a null argument triggers the truck inventory lookup; an explicit 0 is
                // stored as given.
                Header.InventoryQuantityOnTruck = qtyOnTruck ?? TruckInventory.GetInventoryQuantityOnTruck();
                Header.PrintWidth = DataAccess.TodaysRouteSettings.PrintWidth;
                Header.MultiStopInvoice = MultiStopInvoice;
                // With no contract object, the original contract gallons are recorded as 0.
                Header.ContractGallonsOriginal = contract?.ContractGallons ?? 0m;
                Header.ContractGallonsAvailable = ContractGallonsAvailable;
                Header.ContractGallonsUsed = ContractGallonsSold;

                // A future order that carries a skip reason product is saved as a normal sale
                // instead.
                if (Header.SaleType == TransactionType.FutureOrder &&
                    Header.SkipReasonProductID != null) {
                    Header.SaleType = TransactionType.Sales;
                }

                // A number is generated only when the header has none, so a preassigned number is
                // kept unless it collides.
                if (Header.InvoiceNumber == null || Header.InvoiceNumber.Length == 0) {
                    Header.InvoiceNumber = GetNextInvoiceNumber();
                }

                //make sure we don't have an Invoice Number Collision
                if (InvoiceNumberExists(Header.InvoiceNumber)) {
                    // Only one retry is made. If the replacement number also exists,
                    // duplicateInvoice is set, and the save runs to the end and is then rolled
                    // back.
                    Header.InvoiceNumber = GetNextInvoiceNumber();
                    duplicateInvoice = InvoiceNumberExists(Header.InvoiceNumber);
                }

                // ensure the header GUID is unique in the database
                if (InvoiceGuidExists(Header.GUID)) {
                    // The GUID is settled before any child row copies it. This way payments,
                    // details, PAR rows and notes all link to the final value.
                    Header.GUID = Guid.NewGuid();
                }

                // This three-part test identifies a wizard-created new customer. For such a
                // customer, the account number becomes the route id; the same test is repeated for
                // payments, open items and the new customer record.
                if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && Header.CustomerStopID == DataAccess.HandheldClassSettings.NewCustomerStopID) {
                    Header.RouteId = Header.AccountNumber;
                }

                //Save Header & Details
                try {
                    // Transactions are opened in this order: main, transaction, then RMLive. Every
                    // write below runs inside them, and the commits and rollbacks later follow the
                    // same order.
                    DataAccess.Database.BeginTransaction();
                    DataAccess.TransactionDatabase.BeginTransaction();
                    if (database != null) {
                        database.BeginTransaction();
                    }

                    // StartTime1 is set only if it is still empty, while EndTime1 always moves to
                    // this invoice's time. For example, a route with no start time gets both times
                    // set to this invoice.
                    if (updateEndTime) {
                        if (!DataAccess.TodaysRouteSettings.StartTime1.HasValue) {
                            DataAccess.TodaysRouteSettings.StartTime1 = Header.TransactionDate;
                        }
                        DataAccess.TodaysRouteSettings.EndTime1 = Header.TransactionDate;
                        DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                    }

                    // Rebuilt only for future orders and only when RMLive is open. The note joins
                    // the trimmed text of each ForwardSales note for this invoice number, each
                    // followed by a newline; notes "a " and "b" give "a", newline, "b", newline.
                    if (database != null && Header.SaleType == TransactionType.FutureOrder) {
                        Header.ForwardSalesNote = "";
                        var notes =
                        DataAccess
                        .TransactionDatabase
                        .Table<TransactionNote>()
                        .Where(data => (int)data.Type == (int)SpecialRequestType.ForwardSales && data.InvoiceNumber == Header.InvoiceNumber)
                        .ToList();

                        foreach (var note in notes) {
                            Header.ForwardSalesNote += note.Text.Trim() + Environment.NewLine;
                        }

                    }

                    // The header is inserted before any child row. Header.ID is read after this
                    // point when linking scheduled stops.
                    DataAccess.TransactionDatabase.Insert(Header, database);
                    foreach (var t in Payments) {
                        // Zero-amount payments are neither inserted nor counted toward
                        // paymentsOnThisInvoice.
                        if (t.Amount == 0)
                            continue;

                        paymentsOnThisInvoice += t.Amount;
                        t.TransactionInvoiceHeaderGuid = Header.GUID;
                        if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && Header.CustomerStopID == DataAccess.HandheldClassSettings.NewCustomerStopID) {
                            t.RouteId = Header.AccountNumber;
                        }
                        DataAccess.TransactionDatabase.Insert(t, database);
                    }
                    foreach (var roaOpenItem in ROAOpenItems) {
                        // Open items with nothing applied are skipped entirely.
                        if (roaOpenItem.AppliedAmount == 0) {
                            continue;
                        }

                        roaOpenItem.TransactionInvoiceHeaderGuid = Header.GUID;
                        if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && Header.CustomerStopID == DataAccess.HandheldClassSettings.NewCustomerStopID) {
                            roaOpenItem.RouteId = Header.AccountNumber;
                        }
                        DataAccess.TransactionDatabase.Insert(roaOpenItem, database);
                    }

                    // Credit card rows are updated rather than inserted, stamped with this
                    // invoice's route, number and GUID.
                    if (CreditCards.Count > 0) {
                        CreditCards.ForEach(card => {
                            card.RouteId = Header.RouteId;
                            card.InvoiceNumber = Header.InvoiceNumber;
                            card.TransactionInvoiceHeaderGUID = Header.GUID;
                        });
                        DataAccess.TransactionDatabase.UpdateAll(CreditCards, database);
                    }

                    // One pass per stop on the invoice. A multi-stop invoice writes each stop's
                    // rows under that stop's route id.
                    foreach (var invoiceData in Data) {
                        // When the primary stop is the new-customer stop, every stop uses
                        // Header.RouteId, which may have been replaced by the account number
                        // above. Otherwise each stop uses its own RouteId.
                        var stop = (PrimaryStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID ? Header.RouteId : invoiceData.CustomerStop.RouteId);
                        stopRouteId = stop;

                        foreach (var defaultProduct in invoiceData.DefaultProducts) {
                            // A default product is recorded only if it was added, or if it already
                            // exists (non-null DefaultProductID) and has a permanent price or
                            // quantity change.
                            if (defaultProduct.Added || (defaultProduct.DefaultProductID != null &&
                                (defaultProduct.PermanentPriceChange || defaultProduct.PermanentQuantityChange))) {
                                var detailDB = new TransactionDefaultProduct();

                                detailDB.CustomerStopID = invoiceData.CustomerStop.ID;
                                detailDB.RouteId = stopRouteId;
                                detailDB.ProductID = defaultProduct.ProductID;
                                detailDB.ProductCode = defaultProduct.Product.Code;
                                // A permanent price change keeps the entered price. Otherwise the
                                // current price for one unit is computed by Pricing.Price for this
                                // customer and stop.
                                detailDB.Price = defaultProduct.PermanentPriceChange ? defaultProduct.Price : Pricing.Price(Customer, invoiceData.CustomerStop, defaultProduct.Product, null, 1M);
                                detailDB.PriceChange = defaultProduct.PermanentPriceChange;
                                detailDB.QuantityChange = defaultProduct.PermanentQuantityChange;
                                detailDB.Quantity = defaultProduct.DefaultQuantity;
                                detailDB.NewDefaultProduct = defaultProduct.Added || defaultProduct.IsPriceListProduct;

                                DataAccess.TransactionDatabase.Insert(detailDB, database);

                                DefaultProduct returnDefault;

                                // Added and price-list products get a fresh DefaultProduct with
                                // quantity 0. Existing ones are loaded and updated in place.
                                if (defaultProduct.Added || defaultProduct.IsPriceListProduct) {
                                    returnDefault = new DefaultProduct();

                                    returnDefault.CustomerStopID = detailDB.CustomerStopID;
                                    returnDefault.ProductID = detailDB.ProductID;
                                    returnDefault.Quantity = 0;
                                }
                                else {
                                    // Reaching this branch means the product was not Added, so the
                                    // outer condition guarantees DefaultProductID is non-null
                                    // here.
                                    returnDefault = DefaultProduct.Get((long)defaultProduct.DefaultProductID);
                                }

                                returnDefault.Price = detailDB.Price;
                                // The quantity changes only on a permanent quantity change. An
                                // added product without one is saved with quantity 0.
                                if (defaultProduct.PermanentQuantityChange) {
                                    returnDefault.Quantity = defaultProduct.DefaultQuantity;
                                }

                                DataAccess.Database.SaveItem(returnDefault);
                            }
                        }

                        // Each removed default product is logged as a transaction row, then
                        // deleted from the main database. A null DefaultProductID throws on the
                        // cast, which lands in the catch and rolls back the whole save.
                        foreach (var removedDefaultProduct in invoiceData.RemovedDefaultProducts) {
                            var detailDB = new TransactionRemovedDefaultProduct();

                            detailDB.CustomerStopID = invoiceData.CustomerStop.ID;
                            detailDB.RouteId = stopRouteId;
                            detailDB.ProductID = removedDefaultProduct.ProductID;
                            detailDB.ProductCode = removedDefaultProduct.Product.Code;
                            detailDB.Price = removedDefaultProduct.Price;

                            DataAccess.TransactionDatabase.Insert(detailDB, database);

                            DataAccess.Database.Delete<DefaultProduct>((long)removedDefaultProduct.DefaultProductID);
                        }

                        foreach (var detail in invoiceData.Details) {
                            detail.TransactionInvoiceHeaderGuid = Header.GUID;
                            detail.RouteId = stopRouteId;
                            // Details get an empty calendar id when the stop has no scheduled
                            // stop.
                            detail.CalendarId = invoiceData.ScheduledStop == null ? "" : invoiceData.ScheduledStop.CalendarId;

                            if (DataAccess.BranchSettings.SaveAsBaseRelationOnInvoice) {
                                var baseProductFound = false;
                                var processedBaseProductIds = new List<string>();
                                // Follows the BaseRelationProductCode chain, calling
                                // SetBaseProduct at each step. The chain ends when a product is
                                // its own base, the base code is empty, the base product is not
                                // found, or a code repeats. processedBaseProductIds ends it on a
                                // repeat. detail.Product is re-read on every pass, so the walk
                                // advances only as far as SetBaseProduct changes it.
                                while (!baseProductFound && !detail.Product.Code.Equals(detail.Product.BaseRelationProductCode) && detail.Product.BaseRelationProductCode != "") {
                                    Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == detail.Product.BaseRelationProductCode);
                                    if (baseProduct != null) {
                                        if (processedBaseProductIds.Find(mupProduct => mupProduct == baseProduct.Code) == null) {
                                            detail.SetBaseProduct(baseProduct);
                                            processedBaseProductIds.Add(baseProduct.Code);
                                        }
                                        else {
                                            baseProductFound = true;
                                        }
                                    }
                                    else {
                                        baseProductFound = true;
                                    }
                                }
                            }

                            // Each line gets its own purchase order number only when the header
                            // has none.
                            if (Header.PurchaseOrderNumber.Length == 0) {
                                detail.PurchaseOrderNumber = GetPurchaseOrderNumber(detail.Product);
                            }

                            // The first PAR item with the same ProductID supplies the PAR
                            // quantities and modified flag copied onto the detail.
                            var PAR = invoiceData.PARItems.Find(d => d.ProductID == detail.ProductID);

                            if (PAR != null) {
                                detail.PARNew = PAR.QuantityNew;
                                detail.PAROriginal = PAR.QuantityOriginal;
                                detail.PARReported = PAR.QuantityReported;
                                detail.PARModified = PAR.Modified;
                                detail.RouteId = stopRouteId;
                            }

                            // Only nonzero ending readings are stored, on both the stop and the
                            // product. The stop's cast to int drops any fraction, so 1234.7
                            // becomes 1234, while the product keeps the full value.
                            if (detail.Product.RequireBeginningAndEndingReadings && detail.EndingReadings != 0) {
                                invoiceData.CustomerStop.LastReading = (int)detail.EndingReadings;
                                DataAccess.Database.Update(invoiceData.CustomerStop);

                                detail.Product.LastReading = detail.EndingReadings;
                                DataAccess.Database.Update(detail.Product);
                            }

                            if (detail.PrePayDetail != null) {
                                if (detail.PrePayDetail.Quantity != 0) {
                                    // The lookup uses the header's customer stop, not this stop's,
                                    // and only matches rows with a positive prepay balance.
                                    var defaultProduct =
                                    DataAccess.Database.Find<DefaultProduct>(d => d.CustomerStopID == Header.CustomerStopID && d.ProductID == detail.ProductID && d.PrePayBalance > 0);

                                    if (defaultProduct != null) {
                                        // The prepay quantity is added to the balance, which is
                                        // floored at zero. For example, a balance of 5 with a
                                        // quantity of -8 gives -3, which is stored as 0.
                                        defaultProduct.PrePayBalance += detail.PrePayDetail.Quantity;

                                        if (defaultProduct.PrePayBalance < 0) {
                                            defaultProduct.PrePayBalance = 0;
                                        }

                                        DataAccess.Database.Update(defaultProduct);
                                    }
                                }
                            }

                            // Rental lines mark the rented equipment as billed, provided the
                            // equipment row exists.
                            if (detail.Type == LineItemType.EquipmentRental) {
                                var equipment = DataAccess.Database.Find<Equipment>(detail.EquipmentID);
                                if (equipment != null) {
                                    equipment.BilledRent = true;
                                    DataAccess.Database.SaveItem(equipment);
                                }
                            }
                        }

                        // Drops lines with zero quantity, no equipment cycles today, an unmodified
                        // PAR and no order reduction code. Lines with only a PAR change or a
                        // reduction code are still saved. Because this filter runs after the loop
                        // above, dropped lines have already had their reading, prepay and
                        // equipment updates applied.
                        invoiceData.Details.RemoveAll(data => data.Quantity == 0 && data.EquipmentCyclesToday == 0 && data.PARModified == false && string.IsNullOrWhiteSpace(data.OrderReductionCode));

                        if (invoiceData.Details.Count > 0) {
                            DataAccess.TransactionDatabase.InsertAll(invoiceData.Details, database);
                        }

                        // Batch numbers are written after their details and linked by detail GUID.
                        // Zero-quantity batches are filtered out first and never stored.
                        foreach (var detail in invoiceData.Details) {
                            if (detail.BatchNumbers.Count > 0) {
                                detail.BatchNumbers = detail.BatchNumbers.FindAll(batch => batch.Quantity != 0);

                                foreach (var batchNumber in detail.BatchNumbers) {
                                    batchNumber.TransactionInvoiceDetailGUID = detail.GUID;
                                    batchNumber.RouteId = detail.RouteId;
                                    batchNumber.ScheduledStopID = detail.ScheduledStopID;
                                    DataAccess.TransactionDatabase.Insert(batchNumber, database);
                                }
                            }
                        }

                        if (invoiceData.ForwardSaleDetails.Count > 0) {
                            // Unlike ordinary details, forward sale details keep their existing
                            // CalendarId when there is no scheduled stop.
                            invoiceData.ForwardSaleDetails.ForEach(detail => {
                                detail.TransactionInvoiceHeaderGuid = Header.GUID;
                                detail.RouteId = stopRouteId;
                                if (invoiceData.ScheduledStop != null) {
                                    detail.CalendarId = invoiceData.ScheduledStop.CalendarId;
                                }
                            });

                            DataAccess.TransactionDatabase.InsertAll(invoiceData.ForwardSaleDetails, database);
                        }

                        if (invoiceData.ForwardSaleSpecialOrders.Count > 0) {
                            invoiceData.ForwardSaleSpecialOrders.ForEach(order => {
                                // Special orders take the stop's own RouteId rather than
                                // stopRouteId. On new-customer invoices they can therefore differ
                                // from the other rows.
                                order.RouteId = invoiceData.CustomerStop.RouteId;
                                order.CalendarId = invoiceData.ScheduledStop == null ? "" : invoiceData.ScheduledStop.CalendarId;
                            });

                            DataAccess.TransactionDatabase.InsertAll(invoiceData.ForwardSaleSpecialOrders, database);
                        }

                        if (!skipRemainingStops) {
                            // Reads the TransactionDeliveryAddress rows already stored for this
                            // stop's route and passes them to InsertAll together with the RMLive
                            // handle. This is skipped when skipRemainingStops is true.
                            var deliveryItems =
                            DataAccess
                            .TransactionDatabase
                            .Table<TransactionDeliveryAddress>()
                            .Where(data => data.RouteId == invoiceData.CustomerStop.RouteId)
                            .ToList();

                            if (deliveryItems != null) {
                                DataAccess.TransactionDatabase.InsertAll(deliveryItems, database);
                            }
                        }

                        foreach (var par in invoiceData.PARItems) {
                            var parProduct = DataAccess.Database.Find<Product>(par.ProductID);
                            transactionPar = new TransactionPar();
                            transactionPar.CustomerStopID = par.CustomerStopID;
                            transactionPar.Modified = par.Modified;
                            transactionPar.ProductID = par.ProductID;
                            // Uses the current product code from the main database when the
                            // product is found, and falls back to the code carried on the PAR
                            // item.
                            transactionPar.ProductCode = parProduct != null ? parProduct.Code : par.ProductCode;
                            transactionPar.QuantityNew = par.QuantityNew;
                            transactionPar.QuantityOriginal = par.QuantityOriginal;
                            transactionPar.QuantityReported = par.QuantityReported;
                            transactionPar.TransactionInvoiceHeaderGuid = Header.GUID;
                            transactionPar.RouteId = stopRouteId;
                            // Without a scheduled stop, ScheduledStopID is recorded as 0.
                            transactionPar.ScheduledStopID = invoiceData.ScheduledStop == null ? 0 : invoiceData.ScheduledStop.ID;
                            parsForInsert.Add(transactionPar);
                        }

                        if (parsForInsert.Count > 0) {
                            DataAccess.TransactionDatabase.InsertAll(parsForInsert, database);
                            parsForInsert.Clear();
                        }

                        // This save/modify/restore block writes modified PAR items with
                        // QuantityNew as their stored original, then puts the in-memory
                        // QuantityOriginal back. For example, original 10 and new 12 is saved as
                        // 12 but reads 10 again afterwards. The restore pairs values by position,
                        // so all three Where passes must see the items in the same order.
                        var origPARQty = new List<decimal>();

                        ////////save products original par quantity////////
                        foreach (var par in invoiceData.PARItems.Where(d => d.ProductID.HasValue)) {
                            origPARQty.Add(par.QuantityOriginal);
                        }
                        ////////////////////////////////////////////////////

                        invoiceData.PARItems.Where(d => d.ProductID.HasValue).ToList().ForEach(data => {
                            data.QuantityOriginal = data.Modified ? data.QuantityNew : data.QuantityOriginal;
                        });

                        foreach (var par in invoiceData.PARItems.Where(d => d.ProductID.HasValue)) {
                            if (par.Modified) {
                                // An ID of 0 marks a PAR row not yet in the main database, so it
                                // is inserted; other rows are updated.
                                if (par.ID == 0) {
                                    DataAccess.Database.Insert(par);
                                }
                                else {
                                    DataAccess.Database.Update(par);
                                }
                            }
                        }

                        //////////////restore products original par quantity////////
                        var counter = 0;
                        // counter walks origPARQty in the same order the values were captured
                        // above.
                        foreach (var par in invoiceData.PARItems.Where(d => d.ProductID.HasValue)) {
                            par.QuantityOriginal = origPARQty[counter];
                            counter++;
                        }
                        /////////////////////////////////////////////////////////////


                        foreach (var package in invoiceData.PackagePlanProducts) {
                            package.OriginalQuantityAvailable += package.QuantityNew;

                            // OriginalQuantityAvailable has just been raised by QuantityNew, so 5
                            // available with 2 new is stored as 7. A row with ID 0 is inserted;
                            // others are updated.
                            if (package.ID == 0) {
                                DataAccess.Database.Insert(package);
                            }
                            else {
                                DataAccess.Database.Update(package);
                            }
                        }

                        if (invoiceData.SedimentAndWater.Count > 0) {
                            DataAccess.TransactionDatabase.InsertAll(invoiceData.SedimentAndWater, database);
                        }

                        if (invoiceData.ScheduledStop != null) {
                            // The scheduled stop is linked to the header only when Header.ID is
                            // positive, and it takes the skip reason when one exists.
                            if (Header.ID > 0) {
                                invoiceData.ScheduledStop.TransactionInvoiceHeaderID = Header.ID;
                            }
                            if (Header.SkipReasonProductID != null) {
                                invoiceData.ScheduledStop.SkipReasonProductID = Header.SkipReasonProductID.Value;
                            }
                            DataAccess.Database.Update(invoiceData.ScheduledStop);

                            // A delivery order with a non-blank number is recorded as closed by
                            // this invoice, under the stop's own route id.
                            if (invoiceData.ScheduledStop.DeliveryOrder != null) {
                                if (!string.IsNullOrWhiteSpace(invoiceData.ScheduledStop.DeliveryOrder.Number)) {
                                    var closedSO = new TransactionClosedDeliveryOrder(invoiceData.CustomerStop.RouteId, invoiceData.ScheduledStop.DeliveryOrder.Number, Header.InvoiceNumber);
                                    DataAccess.TransactionDatabase.Insert(closedSO, database);
                                }
                            }
                        }

                        foreach (var cylinders in invoiceData.CylinderCount) {
                            DataAccess.TransactionDatabase.Insert(cylinders, database);
                        }

                        // Each survey is inserted before its questions, and the questions take
                        // survey.ID as it reads after that insert.
                        if (invoiceData.MangoSurveys.Count() > 0) {
                            foreach (var survey in invoiceData.MangoSurveys) {
                                DataAccess.TransactionDatabase.Insert(survey, database);
                                foreach (var question in survey.TransactionMangoSurveyQuestions) {
                                    question.TransactionMangoSurveyHeaderID = survey.ID;
                                    // For autocomplete questions, a numeric FieldValue is treated
                                    // as a row id and replaced by that row's route id, product
                                    // code or serial number. A missing row gives null, text that
                                    // is not a number becomes empty, and other search tables keep
                                    // the id text. A numeric value whose question row is not found
                                    // throws on the switch, which rolls back the save.
                                    if (question.QuestionType == MangoSurveyQuestionType.AutoComplete) {
                                        var mangoSurveyQuestion = DataAccess.Database.Find<MangoSurveyQuestion>(question.MangoSurveyQuestionID);
                                        var autocompleteID = 0L;
                                        if (long.TryParse(question.FieldValue, out autocompleteID)) {
                                            switch (mangoSurveyQuestion.AutocompleteSearchTable) {
                                            case AutocompleteSearchTable.CustomerStop:
                                                question.FieldValue = DataAccess.Database.Find<CustomerStop>(autocompleteID)?.RouteId;
                                                break;
                                            case AutocompleteSearchTable.Product:
                                                question.FieldValue = DataAccess.Database.Find<Product>(autocompleteID)?.Code;
                                                break;
                                            case AutocompleteSearchTable.Equipment:
                                                question.FieldValue = DataAccess.Database.Find<Equipment>(autocompleteID)?.SerialNumber;
                                                break;
                                            }
                                        }
                                        else {
                                            question.FieldValue = "";
                                        }
                                    }
                                    DataAccess.TransactionDatabase.Insert(question, database);
                                }
                            }
                        }
                    }

                    // Contract gallons used are increased once for the whole invoice, after every
                    // stop has been processed.
                    if (HasContractPricing && HasContractedGallons) {
                        contract.ContractGallonsUsed += ContractGallonsSold;
                        DataAccess.Database.Update(contract);
                    }

                    // Equipment is saved inside the same transactions, with the RMLive handle
                    // passed along.
                    SaveEquipment(database);

                    // A wizard-created new customer record is linked to this header and saved with
                    // the invoice.
                    if (QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard && Header.CustomerStopID == DataAccess.HandheldClassSettings.NewCustomerStopID) {
                        QuickEntryNewCustomer.NewCustomer.TransactionInvoiceHeaderGuid = Header.GUID;
                        DataAccess.TransactionDatabase.Insert(QuickEntryNewCustomer.NewCustomer, database);
                    }

                    if (Notification != null) {
                        Notification.TransactionInvoiceHeaderGUID = Header.GUID;
                        // A Notification with ID 0 is inserted; one with an ID is updated in
                        // place.
                        if (Notification.ID == 0) {
                            DataAccess.TransactionDatabase.Insert(Notification, database);
                        }
                        else {
                            DataAccess.TransactionDatabase.Update(Notification, database);
                        }
                    }

                    // The special request note is stored only when it has text.
                    if (!string.IsNullOrEmpty(SpecialRequestNote.Notes)) {
                        DataAccess.TransactionDatabase.Insert(SpecialRequestNote, database);
                    }

                    // Each lease agreement is stamped with this invoice's route, number and GUID
                    // before insert.
                    if (LeaseAgreements.Count > 0) {
                        foreach (var leaseAgreement in LeaseAgreements) {
                            leaseAgreement.RouteId = Header.RouteId;
                            leaseAgreement.InvoiceNumber = Header.InvoiceNumber;
                            leaseAgreement.TransactionInvoiceHeaderGuid = Header.GUID;
                            DataAccess.TransactionDatabase.Insert(leaseAgreement, database);
                        }
                    }

                    if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect) {
                        try {
                            // Stores the highest meter sale number across all sale details, but
                            // only when it is above zero. Any exception here, for example from Max
                            // over an empty sequence, is swallowed so the save continues.
                            var count = AllSaleDetails.Max(d => d.MeterSalesNumber);

                            if (count > 0) {
                                LCRIIDirect.SaveLastSaleNumber(count);
                            }
                        }
                        catch {
                            //ignore any exceptions over this as it is only to save last sale number
                        }
                    }

                    Axon.Save(Header.GUID, database);

                    // A header-level delivery order is closed under Header.RouteId, in addition to
                    // any closed per scheduled stop above.
                    if (!string.IsNullOrWhiteSpace(Header.DeliveryOrderNumber)) {
                        var SO = new TransactionClosedDeliveryOrder(Header.RouteId, Header.DeliveryOrderNumber, Header.InvoiceNumber);
                        DataAccess.TransactionDatabase.Insert(SO, database);
                    }

                    // New-customer and cash stops carry no balance. For every other stop the
                    // balance grows by amount plus tax minus payments, so 100 + 8 - 50 adds 58.
                    if ((PrimaryStop.CustomerStop.ID != DataAccess.HandheldClassSettings.NewCustomerStopID) &&
                        (PrimaryStop.CustomerStop.ID != DataAccess.HandheldClassSettings.CashCustomerStopID)) {
                        Customer.Balance += Header.Amount + Header.Tax - paymentsOnThisInvoice;

                        if (Customer.MasterAccountType == 1){ //if 0 means its master account, 1 means its subaccount
                            // A subaccount whose master number differs from its own account number
                            // also pushes the same change onto the first customer with that master
                            // account number, when one is found.
                            if (!string.IsNullOrWhiteSpace(Customer.MasterAccountNumber) && !Customer.AccountNumber.Equals(Customer.MasterAccountNumber)) {
                                var MasterCustomer = DataAccess.Database.Table<Customer>().Where(c => c.AccountNumber == Customer.MasterAccountNumber).FirstOrDefault();

                                if (MasterCustomer != null) {
                                    MasterCustomer.Balance += Header.Amount + Header.Tax - paymentsOnThisInvoice;
                                    DataAccess.Database.Update(MasterCustomer);
                                }
                            }
                        }

                        DataAccess.Database.Update(Customer);
                    }

                    // Steps for RMLive only: truck inventory, equipment status and load order data
                    // are prepared for transfer. Propane inspections for this header are copied,
                    // with each child table matched by inspection GUID, straight into the RMLive
                    // database.
                    if (database != null) {
                        TransactionTruckInventoryStatus.PrepareDataForTransfer(database);
                        TransactionTruckEquipmentStatus.PrepareDataForTransfer(database);
                        TransactionTruckInventory.PrepareDataForTransfer(database);
                        LoadOrderDetail.PrepareDataForTransfer(database);

                        var propaneInspections =
                        DataAccess
                        .TransactionDatabase
                        .Table<TransactionPropaneInspection>()
                        .Where(d => d.TransactionInvoiceHeaderGUID == Header.GUID)
                        .ToList();

                        foreach (var propaneInspection in propaneInspections) {
                            database.Insert(propaneInspection);
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionLocation>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionTank>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionRegulator>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionAppliance>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionExtraPart>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionRegulatorTest>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                            database.InsertAll(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionCheck>().Where(d => d.TransactionPropaneInspectionGuid == propaneInspection.GUID));
                        }
                    }

                    // On a duplicate, the main, transaction and RMLive databases are rolled back. The
                    // exception is then caught just below, so the method returns false.
                    if (duplicateInvoice) {
                        DataAccess.Database.Rollback();
                        DataAccess.TransactionDatabase.Rollback();
                        if (database != null) {
                            database.Rollback();
                        }

                        throw new Exception("Invoice Number Already Exists");
                    }
                    else {
                        // The three commits are separate calls made in this order. If any of them
                        // throws, the catch below runs.
                        DataAccess.Database.Commit();
                        DataAccess.TransactionDatabase.Commit();
                        if (database != null) {
                            database.Commit();
                        }
                    }

                    // Set only after all commits have returned.
                    returnVal = true;

                    logging.Debug(LoggingType.Database, "Saved Invoice # " + Header.InvoiceNumber + " - Saving Successful!");
                }
                catch (Exception ex) {
                    logging.Error(LoggingType.Database, "Save Invoice - Error Saving Invoice", ex);

                    // This rollback undoes whatever is still open in the main database.
                    DataAccess.Database.Rollback();
                    // The transaction database is rolled back as well, and RMLive afterwards, but
                    // only when it was opened.
                    DataAccess.TransactionDatabase.Rollback();

                    returnVal = false;

                    if (database != null) {
                        database.Rollback();
                    }
                }
            }
            catch (Exception ex) {
                // Reached by failures before the transactions began or thrown from inside the
                // inner catch. returnVal stays false in both cases.
                logging.Error(LoggingType.Database, "Error in SaveInvoice", ex);
            }

            // Callers learn of failure only through false; the cause is left in the log.
            return (returnVal);
        }
        #endregion
    }
}
