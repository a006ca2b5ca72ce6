/*
 * Builds Invoice objects for a route stop and handles their RMLive side database. One constructor
 * reloads a saved invoice from the transaction database for reprinting. The other starts a new
 * invoice, filling the header from the customer, the stop, the scheduled stop and today's route
 * settings. Both constructors set QuickEntryInvoice.Instance.CustomerInvoice, so that shared
 * instance holds the most recently built invoice. rmliveDatabaseName is filled on a background
 * thread and later read by AddPhotoToRMLive and CloseInvoice. The static helpers compare the next
 * invoice number with the route's starting number, its quantity and the numbers held by scheduled
 * stops.
 */
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SelviZa.Common.BusinessLayer
{
   public partial class Invoice
   {
      /// <summary>
      /// Reloads a stored invoice. Every collection is created before the try, so a missing header
      /// or an exception still leaves empty, non-null lists. The empty rmliveDatabaseName makes
      /// CloseInvoice and AddPhotoToRMLive do nothing for a reprinted invoice.
      /// </summary>
      public Invoice(Object parent, Int64 transactionInvoiceHeaderID)
      {
         rmliveDatabaseName = "";
         Header = new TransactionInvoiceHeader();
         Data = new List<InvoiceDetailData>();
         TruckEquipment = new List<CustomerEquipmentListItem>();
         PromotionalDealsTaken = new List<PromotionalPriceTaken>();
         Payments = new List<TransactionPayment>();
         ROAOpenItems = new List<TransactionROAOpenItem>();
         CreditCards = new List<TransactionCreditCard>();
         SpecialRequestNote = new TransactionSpecialRequestNote();
         LeaseAgreements = new List<TransactionLeaseAgreement>();
         invoiceUtility = new InvoiceUtility();
         PaymentDiscountRemoved += (a, b) => { };

         try
         {
            this.parent = parent;

            // The null check below handles an ID with no matching row: Header is then null,
            // nothing else is loaded, and the shared QuickEntryInvoice instance is not replaced.
            Header = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(transactionInvoiceHeaderID);

            if (Header != null)
            {
               Customer = Customer.Get(Header.CustomerID);
               this.CreditCards = DataAccess.TransactionDatabase.Table<TransactionCreditCard>().Where(data => data.TransactionInvoiceHeaderGUID == Header.GUID).ToList();
               // A multi-stop invoice gets one detail entry per stop from GetMultiStopInvoiceData;
               // otherwise a single entry is built with an empty string argument.
               if (Header.MultiStopInvoice)
               {
                  Data.AddRange(InvoiceDetailData.GetMultiStopInvoiceData(this));
               }
               else
               {
                  Data.Add(new InvoiceDetailData(this, ""));
               }
               // CurrentStop is assigned only after Data has been filled.
               CurrentStop = PrimaryStop;

               // If this invoice created a new customer, the customer type recorded with it
               // replaces the loaded customer's type. An unknown type code leaves the type
               // unchanged.
               TransactionNewCustomer newCustomer = DataAccess.TransactionDatabase.Find<TransactionNewCustomer>(row => row.TransactionInvoiceHeaderGuid == Header.GUID);
               if (newCustomer != null)
               {
                  CustomerType tmp = DataAccess.Database.Find<CustomerType>(row => row.Code == newCustomer.CustomerTypeCode);
                  if (tmp != null)
                  {
                     Customer.CustomerTypeID = tmp.ID;
                  }
               }
               this.Notification = DataAccess.TransactionDatabase.Find<TransactionNotification>(d => d.TransactionInvoiceHeaderGUID == this.Header.GUID);
               this.Payments = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.TransactionInvoiceHeaderGuid == Header.GUID).ToList();
               this.ROAOpenItems = DataAccess.TransactionDatabase.Table<TransactionROAOpenItem>().Where(data => data.TransactionInvoiceHeaderGuid == Header.GUID).ToList();

               // Here the shared instance is set only after loading succeeds, whereas the other
               // constructor sets it first.
               QuickEntryInvoice.Instance.CustomerInvoice = this;

               if (DataAccess.BranchSettings.AxonModule)
               {
                  Axon.Create(Header.CustomerStopID, this.parent);

                  Axon.ReloadAxonData(this);
               }
            }
         }
         catch (Exception ex)
         {
            // Failures are logged rather than thrown, so the caller still receives a partly loaded
            // invoice.
            logging.Error(LoggingType.File, "Error reloading invoice / customer information for reprint!", ex, true);
         }
      }

      /// <summary>
      /// Starts a new invoice. A null scheduledStop is treated as an off-route stop:
      /// ScheduledStopID is null, CalendarId is empty, DayLabel comes from customerStop and
      /// SequenceNumber is "OFF". The shared instance is set before the try, so it points at this
      /// object even if initialization fails.
      /// </summary>
      public Invoice(Object parent, ScheduledStop scheduledStop, Customer customer, CustomerStop customerStop, bool skipRemainingStopsInvoice = false, TransactionType transactionType = TransactionType.Sales)
      {
         QuickEntryInvoice.Instance.CustomerInvoice = this;
         this.parent = parent;
         try
         {
            Header = new TransactionInvoiceHeader();
            Customer = customer;

            Notification = null;
            Header.CustomerID = customer.ID;
            Header.CustomerStopID = customerStop.ID;
            Header.ScheduledStopID = scheduledStop == null ? default(Int64?) : scheduledStop.ID;
            Header.AccountBalance = customer.Balance;
            // A MasterAccountType of 1 bills the customer's master account number instead of the
            // customer's own account number.
            Header.BillingAccountNumber = customer.MasterAccountType == 1 ? customer.MasterAccountNumber : customer.AccountNumber;
            Header.AdditionalAccountNumber = customerStop.AdditionalAccountNumber;
            Header.AgingLevel1 = customer.AgingLevel1;
            Header.AgingLevel2 = customer.AgingLevel2;
            Header.AgingLevel3 = customer.AgingLevel3;
            Header.AgingLevel4 = customer.AgingLevel4;
            Header.AgingLevel5 = customer.AgingLevel5;
            Header.AgingLevel6 = customer.AgingLevel6;
            Header.Amount = 0M;
            Header.CalendarId = scheduledStop == null ? "" : scheduledStop.CalendarId;
            Header.RouteDate = DataAccess.TodaysRouteSettings.DeliveryDate;
            Header.DayLabel = scheduledStop == null ? customerStop.DayLabel : scheduledStop.DayLabel;
            Header.DeliveryOrderNumber = scheduledStop == null || scheduledStop.DeliveryOrder == null ? "" : scheduledStop.DeliveryOrder.Number;
            Header.SecondaryDeliveryOrderNumber = scheduledStop == null || scheduledStop.DeliveryOrder == null ? "" : scheduledStop.DeliveryOrder.SecondaryOrderNumber;
            Header.DriverInitials = DataAccess.TodaysRouteSettings.DriverEmployeeInitials;
            Header.DriverSignature = null;
            Header.Halogen = -1; // UseGlobalSetting
            // A missing stop or an invoice number of 0 leaves the number empty. Otherwise, for
            // example, 1234 is formatted with the branch's InvoiceNumberMask.
            Header.InvoiceNumber = scheduledStop == null || scheduledStop.InvoiceNumber == 0 ? "" : scheduledStop.InvoiceNumber.ToString(DataAccess.BranchSettings.InvoiceNumberMask);
            Header.Latitude = "";
            Header.Longitude = "";
            Header.Mileage = 0;
            Header.PackagePlanCode = PackagePlans.GetPackagePlanCode(customerStop);
            Header.PastDueBalance = customer.PastDueAmount;
            Header.PaymentDiscount = 0M;
            Header.PrintWidth = 3; // Multiple Products Per Line
            // The delivery order's PO is used only when it is non-blank and OverridePurchaseOrder
            // is set. In every other case the customer's PO is used if
            // UseCustomerPurchaseOrderNumber is true, else "". For example, an order PO of "A1"
            // without override and a customer PO of "C9" with the flag set gives "C9".
            Header.PurchaseOrderNumber = scheduledStop == null || scheduledStop.DeliveryOrder == null || String.IsNullOrWhiteSpace(scheduledStop.DeliveryOrder.PurchaseOrderNumber)
                  ? customer.UseCustomerPurchaseOrderNumber
                     ? customer.PurchaseOrderNumber
                     : ""
                  : scheduledStop.DeliveryOrder.OverridePurchaseOrder
                     ? scheduledStop.DeliveryOrder.PurchaseOrderNumber
                     : customer.UseCustomerPurchaseOrderNumber
                        ? customer.PurchaseOrderNumber
                        : "";
             Header.RouteCode = DataAccess.TodaysRouteSettings.RouteCode;
             Header.RouteDate = DataAccess.TodaysRouteSettings.DeliveryDate;
            Header.RouteId = customerStop.RouteId;
            Header.SequenceNumber = scheduledStop == null ? "OFF" : scheduledStop.SequenceNumber;
            Header.SalesTaxCode = SalesTaxCode.GetCode(customerStop.SalesTaxId);
            Header.Signature = null;
            Header.StartTime = DateHelper.CurrentTime;
            Header.Tax = 0M;
            Header.InventoryQuantityOnTruck = 0M;
            Header.SkipReasonProductID = null;
            Header.SkipReasonID = null;
            Header.SaleType = transactionType;

            // The stop's last saved coordinates are copied only for a normal invoice. When
            // skipRemainingStopsInvoice is true, latitude and longitude stay empty.
            if (!skipRemainingStopsInvoice)
            {
               var lastTocation = DataAccess.Database.Find<CustomerStopLocationUpdate>(d=>d.CustomerStopID==Header.CustomerStopID);

               if (lastTocation != null)
               {
                  Header.Latitude = lastTocation.Latitude.ToString();
                  Header.Longitude = lastTocation.Longitude.ToString();
               }
            }

            Payments = new List<TransactionPayment>();
            ROAOpenItems = new List<TransactionROAOpenItem>();
            // Creates three cash payment slots with zero amounts. Each slot's flag is the inverse
            // of DefaultPaymentsToROA.
            for (Int32 i = 0; i < 3; i++)
            {
               Payments.Add(new TransactionPayment(PaymentType.Cash, !DataAccess.HandheldClassSettings.DefaultPaymentsToROA, 0M));
            }


            var data = new InvoiceDetailData(this, scheduledStop, customerStop, skipRemainingStopsInvoice);
            Data.Add(data);

            // When a contract applies, default products that did not come from the delivery order
            // are repriced against this customer and stop. Delivery order products keep their
            // price.
            if (Contract != null)
            {
               foreach (DefaultProductListItem tmp in data.DefaultProducts.Where(d => !d.DeliveryOrderProduct))
               {
                  tmp.Price = Pricing.Price(tmp, Customer, customerStop);
               }
            }

            // Contract products and the discount price list group calculation run after the detail
            // entry is added and after CurrentStop is set to the primary stop.
            AddContractProduct(data);

            CurrentStop = PrimaryStop;

            AdvancedPricing.CalculateDiscountPriceListGroupDiscounts();

            // The RMLive database is created off the calling thread, so rmliveDatabaseName is
            // filled only later. Until that thread finishes, CloseInvoice and AddPhotoToRMLive see
            // the name it held before.
            new Thread(new ThreadStart(() =>
            {
               if (DataAccess.HandheldClassSettings.RMLiveModule)
               {
                  logging.Debug(LoggingType.Tablet, "Before Create RMLive Database", true);
                  rmliveDatabaseName = RMLive.CreateDatabase(RMLiveDatabaseType.Invoice);
                  logging.Debug(LoggingType.Tablet, "After Create RMLive Database", true);
               }
            })).Start();

         }
         catch (Exception ex)
         {
            logging.Error(LoggingType.File, "Error initializing invoice / customer information!", ex, true);
         }
      }

       /// <summary>
       /// Opens the invoice's RMLive database by name, closes it, then renames it when
       /// renameDatabase is true or deletes it otherwise. The result of the rename or delete is
       /// ignored, and exceptions are logged, not thrown. With no database name, nothing happens.
       /// </summary>
       public void CloseInvoice(Boolean renameDatabase)
       {
           if (rmliveDatabaseName.Length > 0)
           {
               try
               {
                   using (MangoDatabase tmpdb = new MangoDatabase(rmliveDatabaseName, MangoDatabase.DatabaseType.RMLive, false))
                   {
                       tmpdb.Close();
                       if (renameDatabase)
                       {
                           Boolean tmp = MangoDatabase.RenameRMLiveDatabase(tmpdb);
                       }
                       else
                       {
                           Boolean tmp = MangoDatabase.DeleteRMLiveDatabase(tmpdb);
                       }
                   }
               }
               catch (Exception ex)
               {
                   Logging.SetupLogging().Error(LoggingType.DatabaseRuntime, "Error closing invoice", ex, true);
               }
           }
       }

      /// <summary>
      /// Rebuilds the invoice from its stored header, marks the contract as not loaded, and starts
      /// printing through InitializePrint(1, false) on the new shared instance.
      /// </summary>
      public static void Reprint(Object parentForm, Int64 transactionInvoiceHeaderID)
      {
         QuickEntryInvoice.Instance.CustomerInvoice = new Invoice(parentForm, transactionInvoiceHeaderID);
         QuickEntryInvoice.Instance.ContractLoaded = false;
         QuickEntryInvoice.Instance.CustomerInvoice.InitializePrint(1, false);
      }

      /// <summary>
      /// For a Logical stop, an invoice number already assigned on the scheduled stop counts as
      /// available. Otherwise the Off/OnDemand rule below decides. An unknown stop ID, or any other
      /// service type, returns false.
      /// </summary>
      public static Boolean InvoiceAvailable(ServiceType type, Int64 stopID)
      {
         var tmp = false;

         switch (type)
         {
            case ServiceType.Logical:
               ScheduledStop tmpStop = DataAccess.Database.Find<ScheduledStop>(stopID);
               if (tmpStop != null)
               {
                  if (tmpStop.InvoiceNumber > 0)
                  {
                     tmp = true;
                  }
                  else
                  {
                     tmp = InvoiceAvailable(ServiceType.Off, stopID);
                  }
               }
               break;
            case ServiceType.Off:
            case ServiceType.OnDemand:
               // The limit is StartingInvoiceNumber plus InvoiceQuantity, minus the stops that
               // have an RMLive file but no invoice header, not counting stopID itself. For
               // example, 1000 + (50 - 5) = 1045, so a NextInvoiceNumber of 1044 is available and
               // 1045 is not.
               if (DataAccess.TodaysRouteSettings.NextInvoiceNumber < (DataAccess.TodaysRouteSettings.StartingInvoiceNumber + (DataAccess.TodaysRouteSettings.InvoiceQuantity - DataAccess.Database.Table<ScheduledStop>().Where(data => data.RMLiveFileName != null && data.TransactionInvoiceHeaderID == null && data.ID != stopID).Count())))
               {
                  tmp = true;
               }
               break;
         }
         return tmp;
      }

      /// <summary>
      /// The photo is inserted only when the RMLive module and photo transfer over GPRS are both
      /// enabled, the photo is not null, and the invoice's database name is not empty.
      /// </summary>
      public void AddPhotoToRMLive(TransactionNote photo)
      {
         if (DataAccess.HandheldClassSettings.RMLiveModule && DataAccess.HandheldClassSettings.TransferPhotosViaGPRS && photo != null)
         {
            if (rmliveDatabaseName.Length > 0)
            {
               using (MangoDatabase database = new MangoDatabase(rmliveDatabaseName, MangoDatabase.DatabaseType.RMLive, false))
               {
                  database.Insert(photo);
               }
            }
         }
      }

      /// <summary>
      /// Uses the same limit as InvoiceAvailable, minus NextInvoiceNumber. Here it also counts
      /// off-route scheduled stops and excludes no stop. For example, 1000 + (50 - 5) - 1040 = 5
      /// remaining. The result goes negative once the next number passes the limit.
      /// </summary>
      public static long AvailableInvoices
      {
         get
         {
            return DataAccess.TodaysRouteSettings.StartingInvoiceNumber + (DataAccess.TodaysRouteSettings.InvoiceQuantity - DataAccess.Database.Table<ScheduledStop>().Where(data => (data.RMLiveFileName != null || data.OffRouteScheduled) && data.TransactionInvoiceHeaderID == null).Count()) - DataAccess.TodaysRouteSettings.NextInvoiceNumber;
         }
      }
   }
}
