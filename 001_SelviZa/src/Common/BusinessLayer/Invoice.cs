/*
 * Holds an in-progress invoice for one customer: the per-stop detail in Data plus header, payment,
 * credit card, lease and other transaction lists. Invoice-wide lists are built by flattening every
 * stop's collections. The contract members read the customer's active contract once per
 * QuickEntryInvoice session, guarded by that singleton's ContractLoaded flag. Contract equipment,
 * product, price and gallons sold are then derived from that contract. Contract and ContractPrice
 * read the customer and current stop from the QuickEntryInvoice singleton, so it must be filled in
 * before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Common.BusinessLayer
{
  public partial class Invoice
  {
    public Customer Customer { get; private set; }

    public InvoiceDetailData CurrentStop { get; set; }

    private string rmliveDatabaseName = "";

    public string RMLiveDatabaseName
    {
      get
      {
        return rmliveDatabaseName;
      }
    }

    public TransactionNotification Notification;

    public TransactionInvoiceHeader Header = new TransactionInvoiceHeader();

    public List<InvoiceDetailData> Data = new List<InvoiceDetailData>();

    public List<DefaultProductListItem> AllDefaultProducts
    {
      get
      {
        List<DefaultProductListItem> defaultProductListItemList = new List<DefaultProductListItem>();
        // Each call builds a new list in Data order. Adding to or removing from the result leaves
        // the stops untouched, but the items are the same objects the stops hold.
        foreach (InvoiceDetailData datum in Data)
          defaultProductListItemList.AddRange(datum.DefaultProducts);
        return defaultProductListItemList;
      }
    }

    public List<TransactionInvoiceDetail> AllSaleDetails
    {
      get
      {
        List<TransactionInvoiceDetail> invoiceDetailList = new List<TransactionInvoiceDetail>();
        foreach (InvoiceDetailData datum in Data)
          invoiceDetailList.AddRange(datum.Details);
        return invoiceDetailList;
      }
    }

    public List<TransactionInvoiceDetail> AllForwardSaleDetails
    {
      get
      {
        List<TransactionInvoiceDetail> invoiceDetailList = new List<TransactionInvoiceDetail>();
        foreach (InvoiceDetailData datum in Data)
          invoiceDetailList.AddRange(datum.ForwardSaleDetails);
        return invoiceDetailList;
      }
    }

    public List<CustomerDepositListItem> AllDepositListItems
    {
      get
      {
        List<CustomerDepositListItem> customerDepositListItemList = new List<CustomerDepositListItem>();
        foreach (InvoiceDetailData datum in Data)
          customerDepositListItemList.AddRange(datum.DepositListItems);
        return customerDepositListItemList;
      }
    }

    public List<TransactionWorkTime> AllWorkTime
    {
      get
      {
        List<TransactionWorkTime> transactionWorkTimeList = new List<TransactionWorkTime>();
        foreach (InvoiceDetailData datum in Data)
          transactionWorkTimeList.AddRange(datum.WorkTime);
        return transactionWorkTimeList;
      }
    }

    public List<CustomerEquipmentListItem> AllCustomerEquipment
    {
      get
      {
        List<CustomerEquipmentListItem> equipmentListItemList = new List<CustomerEquipmentListItem>();
        foreach (InvoiceDetailData datum in Data)
          equipmentListItemList.AddRange(datum.CustomerEquipment);
        return equipmentListItemList;
      }
    }

    public List<EquipmentService> AllEquipmentServices
    {
      get
      {
        List<EquipmentService> equipmentServiceList = new List<EquipmentService>();
        foreach (InvoiceDetailData datum in Data)
        {
          // Flattens two levels, stops then their equipment, so services from every piece of
          // equipment at every stop end up in one list.
          foreach (CustomerEquipmentListItem equipmentListItem in datum.CustomerEquipment)
            equipmentServiceList.AddRange(equipmentListItem.Services);
        }
        return equipmentServiceList;
      }
    }

    public bool HasContractPricing
    {
      get
      {
        // Reading Contract first triggers the lazy load, so the later direct uses of the contract
        // field see the loaded value. A Contracted contract also needs matching equipment on the
        // invoice, while CustomerMaxPrice qualifies on its own.
        return Contract != null && (contract.ContractGallonsType == ContractGallonsType.Contracted && ContractEquipment != null || contract.ContractGallonsType == ContractGallonsType.CustomerMaxPrice);
      }
    }

    public bool HasContractedGallons
    {
      get
      {
        // True only when gallons remain. For example, 500 contracted and 480 used leaves 20, which
        // is true; 500 and 500 leaves 0, which is false.
        if (Contract != null && (contract.ContractGallonsType == ContractGallonsType.Contracted || contract.ContractGallonsType == ContractGallonsType.CustomerMaxPrice) && contract.ContractProductID.HasValue)
          return contract.ContractGallons - contract.ContractGallonsUsed > 0M;
        return false;
      }
    }

    public bool PrintContractedGallons
    {
      get
      {
        // Uses the same type test as HasContractedGallons but skips the remaining-gallons check,
        // so a used-up contract still reports true here.
        if (Contract != null && (contract.ContractGallonsType == ContractGallonsType.Contracted || contract.ContractGallonsType == ContractGallonsType.CustomerMaxPrice))
          return contract.ContractProductID.HasValue;
        return false;
      }
    }

    public void ShowMaxDiscountContractWarning(long productID, decimal price, object activity)
    {
      // The warning appears at most once per session, because ShownMaxDiscountWarning is set when
      // OK is pressed. It only applies to CustomerMaxPrice contracts that still have gallons, and
      // this reads the contract field, so Contract must already have been loaded.
      if (QuickEntryInvoice.Instance.ShownMaxDiscountWarning || contract == null || (contract.ContractGallonsType != ContractGallonsType.CustomerMaxPrice || !HasContractedGallons))
        return;
      long? contractProductId = contract.ContractProductID;
      if (contractProductId.GetValueOrDefault() != productID || !contractProductId.HasValue)
        return;
      // Compares against the stored contract price, not the ContractPrice property. With a price
      // of 3.00 and a discount of 0.50, a price of 3.10 warns "over", 2.40 warns "under" and 2.75
      // shows nothing.
      if (price > contract.ContractPrice)
        new AlertDialog.Builder((Activity) activity).SetMessage(Resource.String.invoice_contractMaxGreaterThanCustomerPrice).SetCancelable(false).SetPositiveButton(Resource.String.button_OK, (alertDialogSender, alertDialogEventArgs) =>
        {
          Common.BusinessLayer.Interface.Logging.SetupLogging().Debug(LoggingType.Debug, "MiscellaneousItemAddActivity - MaxDiscountContact - Non-contract sale (over)", true);
          QuickEntryInvoice.Instance.ShownMaxDiscountWarning = true;
        }).Create().Show();
      else if (price < contract.ContractPrice - contract.ContractMaxPriceDiscount)
        new AlertDialog.Builder((Activity) activity).SetMessage(Resource.String.invoice_contractMaxLessThanCustomerPrice).SetCancelable(false).SetPositiveButton(Resource.String.button_OK, (alertDialogSender, alertDialogEventArgs) =>
        {
          Common.BusinessLayer.Interface.Logging.SetupLogging().Debug(LoggingType.Debug, "MiscellaneousItemAddActivity - MaxDiscountContact - Non-contract sale (under)", true);
          QuickEntryInvoice.Instance.ShownMaxDiscountWarning = true;
        }).Create().Show();
    }

    /// <summary>
    /// Starts with an empty handler so the event can be raised without a null check even when
    /// nothing is subscribed.
    /// </summary>
    public event EventHandler<EventArgs> PaymentDiscountRemoved = (sender, e) => {};

    private CustomerEquipmentListItem contractEquipment;

    private CustomerContract contract;

    private Product contractProduct;

    public bool AppliedFullPaymentDiscount;

    private object parent;

    public CustomerContract Contract
    {
      get
      {
        // The loaded flag lives on the shared QuickEntryInvoice instance, not on this object.
        // After one load attempt, even one that finds nothing, the contract field is never queried
        // again until that flag is reset.
        if (!QuickEntryInvoice.Instance.ContractLoaded)
        {
          QuickEntryInvoice.Instance.ContractLoaded = true;
          // Parameters bind in order: current stop ID for the equipment subquery, customer ID,
          // then today's date twice. The subquery takes the lowest-ID equipment at the stop that
          // has a contract. When several contracts match, ordering by ContractGallonsType with
          // LIMIT 1 keeps the one with the lowest type value.
          contract = DataLayer.Utility.DataAccess.Database.Query<CustomerContract>(string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", "SELECT c.* FROM CustomerContract c ", "LEFT JOIN (SELECT ContractID FROM Equipment ", "WHERE CustomerStopID = ? ", "AND ContractID IS NOT NULL ", "ORDER BY ID LIMIT 1) e ON e.ContractID = c.ID ", "WHERE CustomerID = ? ", "AND ContractStartDate <= ? ", "AND ContractExpireDate >= ? AND ((c.ContractGallonsType = 1 AND e.ContractID IS NOT NULL) OR c.ContractGallonsType = 3) ", "ORDER BY c.ContractGallonsType LIMIT 1"), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID, QuickEntryInvoice.Instance.Customer.ID, DateHelper.CurrentTime.Date, DateHelper.CurrentTime.Date).FirstOrDefault<CustomerContract>();
        }
        return contract;
      }
    }

    public CustomerEquipmentListItem ContractEquipment
    {
      get
      {
        // Only a found item is cached. A null result is searched for again on each read.
        if (contractEquipment == null)
          contractEquipment = AllCustomerEquipment.Where(d =>
          {
            if (Contract != null)
            {
              long? contractId = d.ContractId;
              if (contractId.HasValue)
              {
                contractId = d.ContractId;
                // Equipment matches only when its ContractId is set and equals the loaded
                // contract's ID.
                return contractId.GetValueOrDefault() == contract.ID && contractId.HasValue;
              }
            }
            return false;
          }).FirstOrDefault<CustomerEquipmentListItem>();
        return contractEquipment;
      }
    }

    public decimal ContractGallonsSold
    {
      get
      {
        if (Contract == null)
          return 0M;
        // Counts only lines for the contract product priced at the contract terms. For Contracted
        // that means exactly ContractPrice; for CustomerMaxPrice it means within [ContractPrice
        // minus discount, ContractPrice]. Two units of a 5-gallon product therefore add 10.
        // ContractPrice is re-evaluated for every line tested.
        return AllSaleDetails.Where(d =>
        {
          long productId = d.ProductID;
          long? contractProductId = Contract.ContractProductID;
          return productId == contractProductId.GetValueOrDefault() && contractProductId.HasValue && (Contract.ContractGallonsType == ContractGallonsType.Contracted && d.Price == ContractPrice || Contract.ContractGallonsType == ContractGallonsType.CustomerMaxPrice && d.Price >= ContractPrice - Contract.ContractMaxPriceDiscount && d.Price <= ContractPrice);
        }).Sum(d => d.Quantity * d.Product.Gallons);
      }
    }

    public decimal ContractQuantitySold
    {
      get
      {
        if (Contract == null)
          return 0M;
        // Uses the same filter as ContractGallonsSold but sums units instead of gallons.
        return AllSaleDetails.Where(d =>
        {
          long productId = d.ProductID;
          long? contractProductId = Contract.ContractProductID;
          return productId == contractProductId.GetValueOrDefault() && contractProductId.HasValue && (Contract.ContractGallonsType == ContractGallonsType.Contracted && d.Price == ContractPrice || Contract.ContractGallonsType == ContractGallonsType.CustomerMaxPrice && d.Price >= ContractPrice - Contract.ContractMaxPriceDiscount && d.Price <= ContractPrice);
        }).Sum(d => d.Quantity);
      }
    }

    public decimal ContractGallonsAvailable
    {
      get
      {
        decimal result = 0M;
        // Reads the field directly, so this returns 0 until Contract has been read. Overdrawn
        // contracts are clamped to 0 rather than going negative.
        if (contract != null)
          result = contract.ContractGallons - contract.ContractGallonsUsed;
        if (result <= 0M)
          return 0M;
        return result;
      }
    }

    public bool ContractUseCustomerPrice
    {
      get
      {
        if (contract != null)
          return contract.ContractUseCustomerPrice;
        // With no contract loaded, this defaults to true, meaning customer pricing applies.
        return true;
      }
    }

    public decimal ContractPrice
    {
      get
      {
        decimal price = 0M;
        // When the contract follows customer pricing, the price comes from Pricing.Price for a
        // quantity of 1 at the current stop. A missing contract product ID is passed as product 0.
        // Otherwise the fixed contract price is used.
        if (contract != null)
          price = contract.ContractUseCustomerPrice ? Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, Product.Get(contract.ContractProductID.HasValue ? contract.ContractProductID.Value : 0L), (DefaultProduct) null, 1M, false, false) : contract.ContractPrice;
        return price;
      }
    }

    public Product ContractProduct
    {
      get
      {
        // The lookup runs only while contract pricing is in effect. The found product is then
        // cached for later reads.
        if (contractProduct == null && HasContractPricing && contract.ContractProductID.HasValue)
          contractProduct = DataLayer.Utility.DataAccess.Database.Find<Product>(contract.ContractProductID.Value);
        return contractProduct;
      }
    }

    public List<CustomerEquipmentListItem> TruckEquipment = new List<CustomerEquipmentListItem>();

    public List<PromotionalPriceTaken> PromotionalDealsTaken = new List<PromotionalPriceTaken>();

    public List<TransactionPayment> Payments = new List<TransactionPayment>();

    public List<TransactionROAOpenItem> ROAOpenItems = new List<TransactionROAOpenItem>();

    public List<TransactionCreditCard> CreditCards = new List<TransactionCreditCard>();

    public TransactionSpecialRequestNote SpecialRequestNote = new TransactionSpecialRequestNote();

    public List<TransactionLeaseAgreement> LeaseAgreements = new List<TransactionLeaseAgreement>();

    public bool CheckForFullPaymentDiscount
    {
      get
      {
        bool qualifies = false;
        // Every condition must hold: no discount applied yet, a primary stop that allows the
        // discount, a handheld class setting that allows it, and a non-zero discount amount.
        if (!AppliedFullPaymentDiscount && PrimaryStop != null && (PrimaryStop.CustomerStop.AllowFullPaymentDiscounts && DataLayer.Utility.DataAccess.HandheldClassSettings.AllowFullPaymentDiscount) && DataLayer.Utility.DataAccess.HandheldClassSettings.FullPaymentDiscountAmount != 0M)
        {
          List<HandheldClassPaymentDiscountProducts> discountProducts = DataLayer.Utility.DataAccess.Database.Table<HandheldClassPaymentDiscountProducts>().ToList<HandheldClassPaymentDiscountProducts>();
          // An empty qualifying-product table means any invoice qualifies. Otherwise at least one
          // sellable sale line must be for a listed product.
          if (discountProducts.Count == 0 || AllSaleDetails.Where(d => d.Product.IsSellableProduct).Any(d => discountProducts.Any(c => c.ProductID == d.ProductID)))
            qualifies = true;
        }
        return qualifies;
      }
    }

    public InvoiceDetailData PrimaryStop
    {
      get
      {
        // The first stop in Data is treated as the primary one. This is null when there are no
        // stops.
        if (Data.Count > 0)
          return Data[0];
        return (InvoiceDetailData) null;
      }
    }

    public bool MultiStopInvoice
    {
      get
      {
        return Data.Count > 1;
      }
    }

    private InvoiceUtility invoiceUtility = new InvoiceUtility();

    private Printer printer;

    private bool printPicklist;

    private bool continuePrinting;

    private bool waitingForAnswer;

    private bool dialogAnswer;

    private bool isShoppingCart;

    private bool pauseOkPressed;

    private decimal inventoryItemCount;
  }
}
