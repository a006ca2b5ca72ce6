using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Presentation;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        public Printer Printer { get { return printer; } }

        static bool Is(TotalType type, params TotalType[] kinds) { return kinds.Contains(type); }

        /// <summary>
        /// Totals the sale lines of every stop by kind; payments total negative. The other names
        /// the app uses for a kind are grouped with it. A detail, when given, is left out.
        /// </summary>
        public decimal Total(TotalType type, bool rounded = false, TransactionInvoiceDetail detail = null)
        {
            var lines = AllSaleDetails.Where(d => d != detail).ToList();
            decimal total;
            if (Is(type, TotalType.Payment, TotalType.Payments, TotalType.Discounts, TotalType.TotalIncludingGSTLessDiscount))
                total = -Payments.Sum(p => p.Amount);
            else if (Is(type, TotalType.Tax, TotalType.SalesTax, TotalType.ExcludingSalesTax, TotalType.TaxOnly, TotalType.InvoiceSalesTaxTotalForInclusive))
                total = lines.Sum(d => d.LineTax);
            // Authorities 1 to 4 and 5 to 6 are totalled apart, so the two add up to the tax.
            else if (Is(type, TotalType.InvoiceSalesTaxTotal))
                total = lines.Sum(d => d.TaxAmount1 + d.TaxAmount2 + d.TaxAmount3 + d.TaxAmount4);
            else if (Is(type, TotalType.AuthorityTotalTotal))
                total = lines.Sum(d => d.TaxAmount5 + d.TaxAmount6);
            else if (Is(type, TotalType.TaxAuthority1, TotalType.AuthorityTotal1)) total = lines.Sum(d => d.TaxAmount1);
            else if (Is(type, TotalType.TaxAuthority2, TotalType.AuthorityTotal2)) total = lines.Sum(d => d.TaxAmount2);
            else if (Is(type, TotalType.TaxAuthority3, TotalType.AuthorityTotal3)) total = lines.Sum(d => d.TaxAmount3);
            else if (Is(type, TotalType.TaxAuthority4, TotalType.AuthorityTotal4)) total = lines.Sum(d => d.TaxAmount4);
            else if (Is(type, TotalType.TaxAuthority5, TotalType.AuthorityTotal5)) total = lines.Sum(d => d.TaxAmount5);
            else if (Is(type, TotalType.TaxAuthority6, TotalType.AuthorityTotal6)) total = lines.Sum(d => d.TaxAmount6);
            else if (Is(type, TotalType.Deposit, TotalType.Deposits))
                total = lines.Where(d => d.Type == LineItemType.Deposit).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.DepositTax))
                total = lines.Where(d => d.Type == LineItemType.Deposit).Sum(d => d.LineTax);
            else if (Is(type, TotalType.Redemption))
                total = lines.Where(d => d.Type == LineItemType.Redemption).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.Rent, TotalType.Rental))
                total = lines.Where(d => d.Type == LineItemType.Rent || d.Type == LineItemType.EquipmentRental).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.DefaultProduct))
                total = lines.Where(d => d.Type == LineItemType.DefaultProduct).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.Miscellaneous))
                total = lines.Where(d => d.Type == LineItemType.Miscellaneous).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.PrechargeDue))
                total = lines.Where(d => d.Type == LineItemType.PrePay).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.ExtraCharge, TotalType.Pillage))
                total = lines.Where(d => d.Product != null && d.Product.ShowAsExtraCharge).Sum(d => d.LineTotal);
            // Sales leave out the extra charges, which print on a line of their own.
            else if (Is(type, TotalType.Sales, TotalType.Sale, TotalType.AuthorityTotal, TotalType.InvoiceNetTotal))
                total = lines.Where(d => d.Product == null || !d.Product.ShowAsExtraCharge).Sum(d => d.LineTotal);
            // The net amount leaves out the tax that tax-inclusive prices hold, so that amount and
            // tax add up to the invoice total.
            else if (Is(type, TotalType.Net))
                total = lines.Sum(d => d.LineTotal - (DataAccess.BranchSettings.SalesTaxInclusive ? d.LineTax : 0M));
            else if (Is(type, TotalType.Total))
                total = lines.Where(d => d.Type != LineItemType.Deposit).Sum(d => d.LineTotal);
            else if (Is(type, TotalType.Credit))
                total = lines.Where(d => d.LineTotal < 0).Sum(d => d.LineTotal);
            // Only the taxed part of a line counts, so a line above a tax limit adds its taxable
            // part alone.
            else if (Is(type, TotalType.TotalTaxableSales, TotalType.FlooringTaxableSales))
                total = lines.Where(d => d.IsTaxable).Sum(d => d.LineTotal - d.TaxExemptAmount);
            else if (Is(type, TotalType.Quantity, TotalType.QuantityTotal))
                total = lines.Sum(d => d.Quantity);
            else if (Is(type, TotalType.AllAtOriginalPrice))
                total = lines.Sum(d => d.LineTotalAtOriginalPrice);
            // The amount taken off by discounts, as a positive figure.
            else if (Is(type, TotalType.PromotionDiscounts, TotalType.LineItemDiscount))
                total = lines.Sum(d => d.LineTotalAtOriginalPrice - d.LineTotal);
            else if (Is(type, TotalType.PromotionTotal, TotalType.PromotionalTotal, TotalType.PromotionTax, TotalType.PromotionalTax))
                total = Total(type, 0L);
            else
                total = lines.Sum(d => d.LineTotal);
            return rounded ? Math.Round(total, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero) : total;
        }

        public decimal Total(TotalType type, TransactionInvoiceDetail detail)
        {
            return Total(type, false, detail);
        }

        /// <summary>
        /// Sales or tax toward a sales-amount promotion: promotion and fixed-price lines do not
        /// count, as in BuyGets.GetAvailiblePromotions.
        /// </summary>
        public decimal Total(TotalType type, long promotionID)
        {
            var lines = AllSaleDetails.Where(d => d.Type != LineItemType.Promotion && d.Type != LineItemType.PromotionForwardSales && !d.FixedPrice);
            return Is(type, TotalType.PromotionTax, TotalType.PromotionalTax) ? lines.Sum(d => d.LineTax) : lines.Sum(d => d.LineTotal);
        }

        public List<TransactionInvoiceDetail> GetDetailsForPromotions()
        {
            return AllSaleDetails.Concat(AllForwardSaleDetails).ToList();
        }

        private bool HasPromtoionDiscount()
        {
            return Total(TotalType.LineItemDiscount) != 0M;
        }

        /// <summary>
        /// Lists the contract product among the stop's default products, at the contract price,
        /// when the contract applies and the stop does not list it yet.
        /// </summary>
        private void AddContractProduct(InvoiceDetailData data)
        {
            if (!HasContractPricing || !contract.ContractProductID.HasValue || data.DefaultProducts.Any(d => d.ProductID == contract.ContractProductID.Value))
                return;
            var item = new DefaultProductListItem();
            item.ProductID = contract.ContractProductID.Value;
            data.Add(item);
            item.Price = ContractPrice;
            data.DefaultProducts.Add(item);
        }

        /// <summary>
        /// Brings the invoice total to a multiple of the branch's round-to value with one line of
        /// the rounding product on the primary stop. RemoveRounding zeroes it again.
        /// </summary>
        internal static void ApplyRounding()
        {
            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            var branch = DataAccess.BranchSettings;
            if (!branch.RoundTotal || !branch.RoundingProductId.HasValue || branch.RoundToValue <= 0M)
                return;
            RemoveRounding();
            var total = invoice.InvoiceTotal;
            var rounded = Math.Round(total / branch.RoundToValue, MidpointRounding.AwayFromZero) * branch.RoundToValue;
            var detail = invoice.PrimaryStop.Details.FirstOrDefault(d => d.ProductID == branch.RoundingProductId.Value)
                ?? invoice.PrimaryStop.Add(branch.RoundingProductId.Value, 0M, 0M, null, LineItemType.Miscellaneous);
            detail.Price = rounded - total;
            detail.Quantity = rounded == total ? 0M : 1M;
        }

        /// <summary>
        /// Saves a skip invoice for every scheduled stop not yet invoiced. progress gets the stop
        /// count first, then the number done after each stop.
        /// </summary>
        public static void SkipRemainingStops(object parent, long skipReasonProductID, Action<int> progress)
        {
            var skipReason = DataAccess.Database.Find<Product>(skipReasonProductID);
            var stops = DataAccess.Database.Table<ScheduledStop>().Where(d => d.TransactionInvoiceHeaderID == null).ToList();
            progress(stops.Count);
            int done = 0;
            foreach (var stop in stops)
            {
                var customerStop = CustomerStop.Get(stop.CustomerStopID);
                var customer = customerStop == null ? null : Customer.Get(customerStop.CustomerID);
                if (customer != null)
                {
                    var invoice = new Invoice(parent, stop, customer, customerStop, true);
                    invoice.Header.SkipReasonProductID = skipReasonProductID;
                    invoice.Header.SkipReasonID = skipReason?.SkipReasonId;
                    invoice.PrimaryStop.Add(skipReasonProductID, 1M, 0M, null, LineItemType.SkipReason);
                    invoice.Save(true, true);
                    invoice.CloseInvoice(true);
                }
                progress(++done);
            }
            QuickEntryInvoice.Instance.CustomerInvoice = null;
        }

        /// <summary>
        /// Starts the print screen, which prints this invoice on a background worker.
        /// </summary>
        public bool InitializePrint(int copies, bool isShoppingCart, object printingForm = null)
        {
            var activity = (Activity)(printingForm ?? parent);
            if (activity == null)
                return false;
            QuickEntryInvoice.Instance.CustomerInvoice = this;
            var intent = new Intent(activity, typeof(PrintInvoiceActivity));
            intent.PutExtra("PrintCopies", copies);
            intent.PutExtra("IsShoppingCart", isShoppingCart);
            activity.StartActivity(intent);
            return true;
        }

        /// <summary>
        /// Must run before Print; the result tells whether the printer is ready.
        /// </summary>
        public bool CreatePrinter(object printingForm)
        {
            printer = new Printer(printingForm);
            return printer.ReadyToPrint;
        }

        /// <summary>
        /// Prints the copies asked for, with a tear-off prompt between copies and, unless the
        /// handheld says not to, a reprint prompt after the last. Runs off the UI thread.
        /// </summary>
        public void Print(object printingForm, int copies, bool isShoppingCart)
        {
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - START", true);
            this.isShoppingCart = isShoppingCart;
            if (printer == null)
                return;
            try
            {
                if (!printer.Open())
                    return;
                if (DataAccess.BranchSettings.AxonModule)
                {
                    Axon.Print(printer, Header.TransactionDate);
                    return;
                }
                continuePrinting = copies > 0;
                for (int copy = 1; continuePrinting && !printer.PrintingCancelled; copy++)
                {
                    PrintCopy(printingForm);
                    if (copy < copies)
                        WaitForAnswer(printingForm, Resource.String.TearOffPrompt, nextCopyDialog_Confirm_Click, null);
                    else if (!DataAccess.HandheldClassSettings.DontPromptToReprintInvoice)
                        WaitForAnswer(printingForm, Resource.String.ReprintInvoice, reprintDialog_Confirm_Click, reprintDialog_Negative_Click);
                    else
                        continuePrinting = false;
                }
            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.PrintInvoice, "Print Invoice - Error", ex, true);
            }
            finally
            {
                printer.Close();
            }
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - END", true);
        }

        private void PrintCopy(object printingForm)
        {
            bool printAsReceipt = PrimaryStop.CustomerStop.SuppressPrices && !Header.PrintAsInvoice;
            PrintMessages(InvoiceMessageType.Header, printAsReceipt);
            PrintMessages(InvoiceMessageType.Customer_Sales, printAsReceipt);
            PrintInvoiceInformation(printAsReceipt, Header.SaleType == TransactionType.FutureOrder);
            PrintCustomerInformation();
            PrintInvoiceMessage(true);
            PrintPurchaseOrderNumbers();
            PrintDeliveryOrderNumber();
            PrintDeliveryOrderReasons();
            PrintInvoiceDetails(printAsReceipt);
            PrintOrderDetails();
            PrintDeposits();
            PrintRedemption();
            PrintPackagePlan();
            PrintQuantityDiscount();
            PrintAdjustment();
            PrintSalesTotal();
            PrintSalesTax();
            PrintSubTotal();
            PrintExtraCharge();
            PrintPaymentDiscount();
            PrintInvoiceTotal();
            PrintPayments();
            PrintPreviousBalance();
            PrintBalance();
            PrintLastPayment();
            PrintAging();
            PrintCreditBalanceNotice();
            PrintCreditTerms();
            PrintCreditMessage();
            PrintPaymentDiscountMessage();
            PrintInvoiceMessage(false);
            PrintInvoiceNarrative();
            PrintNextDeliveryDate();
            PrintTotalFuel();
            PrintOnHandQuantities();
            PrintProductClassSummary();
            PrintInventoryCount();
            PrintEquipmentTransfer();
            PrintEquipmentService();
            PrintScannedHDSerials();
            PrintParSummary();
            if (Data.Any(d => d.SedimentAndWater.Count > 0))
                PrintSedimentAndWater();
            PrintHalogenTest();
            PrintContractGallonsAvailable(printingForm);
            PrintDirectMeterTransfer();
            PrintJumboPoints();
            PrintPrePayCustomerNotice();
            PrintPropaneInspectionAcknowledgement();
            PrintMangoSurveyTransactions();
            PrintSignature();
            PrintDriverSignature();
            PrintMessages(InvoiceMessageType.Trailer, printAsReceipt);
            PrintPostReceiptDocument();
            printer.Eject();
            PrintRemittanceStub(printingForm);
        }

        /// <summary>
        /// Shows a prompt on the UI thread and blocks until a button clears waitingForAnswer.
        /// With no screen to ask on, printing stops.
        /// </summary>
        private void WaitForAnswer(object printingForm, int message, EventHandler<DialogClickEventArgs> yes, EventHandler<DialogClickEventArgs> no)
        {
            var activity = printingForm as Activity;
            if (activity == null)
            {
                continuePrinting = false;
                return;
            }
            waitingForAnswer = true;
            activity.RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(activity).SetMessage(message).SetCancelable(false);
                if (no == null)
                    builder.SetPositiveButton(Resource.String.action_ok, yes);
                else
                    builder.SetPositiveButton(Resource.String.Yes, yes).SetNegativeButton(Resource.String.No, no);
                builder.Create().Show();
            });
            while (waitingForAnswer)
                Thread.Sleep(25);
        }
    }
}
