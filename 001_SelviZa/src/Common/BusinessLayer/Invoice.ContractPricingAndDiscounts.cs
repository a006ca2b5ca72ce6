/*
 * Trims quick-entry invoice lines to what a customer's contract covers and manages the
 * full-payment discount on the quick-entry singleton's current invoice. When contracted gallons
 * are exceeded, ValidateContractPricing caps the existing contract lines with
 * ReduceExistingLineQuantities and then either adds an overage line through
 * CreateOverageMiscellaneousItem or asks the user whether to add one. ApplyFullPaymentDiscounts
 * attaches a full-payment discount to qualifying lines, and ConfirmFullPaymentDiscounts later
 * restores their original prices if the amount paid falls short. Both rely on
 * AppliedFullPaymentDiscount, which ApplyFullPaymentDiscounts sets on the singleton's invoice and
 * ConfirmFullPaymentDiscounts checks there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;
using SelviZa.Presentation;
using SelviZa.Common.BusinessLayer.Interface;
using Android.App;
using Android.Content;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        private static ILogging logging = Logging.SetupLogging();

        internal static void RemoveRounding()
        {
            var total = QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal;

            if (DataAccess.BranchSettings.RoundingProductId.HasValue)
            {
                // Only the first detail carrying the branch's rounding product is touched; a
                // branch without a rounding product, or an invoice without that line, is left
                // unchanged.
                TransactionInvoiceDetail roundingDetail = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.FirstOrDefault(d => d.ProductID == DataAccess.BranchSettings.RoundingProductId.Value);

                if (roundingDetail != null)
                {
                    // Zeroing both price and quantity keeps the line on the invoice but removes
                    // its effect on the total.
                    roundingDetail.Price = decimal.Zero;
                    roundingDetail.Quantity = decimal.Zero;
                }
            }
        }

        internal bool ValidateContractPricing(QuickEntryActivity quickEntryActivity)
        {
            // This stays true unless the user has to choose in the restricted-gallons dialog.
            bool sufficientGallons = true;
       
            if (HasContractPricing && HasContractedGallons)
            {
                var contractProduct = AllSaleDetails.FirstOrDefault(d => d.ProductID == contract.ContractProductID).Product;
                decimal contractQuantity;
                decimal overageQuantity;
                decimal customerPrice;
                List<TransactionInvoiceDetail> contractDetails;

                decimal totalQuantity = ContractQuantitySold;
                decimal totalGallons = ContractGallonsSold;

                if (totalGallons > ContractGallonsAvailable)
                {
                    // Converts the remaining contract gallons into product units, rounding down so
                    // the contract is never over-filled. For example, 250 gallons available at 100
                    // gallons per unit with zero quantity decimals gives 2.5, which rounds down to
                    // 2.
                    contractQuantity = (ContractGallonsAvailable / contractProduct.Gallons).RoundDown(contractProduct.QuantityDecimals);
                    // The overage is taken as total minus contract quantity, so every unit sold
                    // appears on one of the two lines.
                    overageQuantity = totalQuantity - contractQuantity;

                    // The overage is priced through Pricing.Price using the overage quantity, so
                    // it is not given the contract price.
                    customerPrice = Pricing.Price(Customer, CurrentStop.CustomerStop, contractProduct, null, overageQuantity, false, true);
                    contractDetails = AllSaleDetails.Where(d => d.ProductID == contract.ContractProductID).ToList();

                    if (contractDetails.Count > 0)
                    {
                        // Runs before any branch below, so the contract lines are already capped
                        // at contractQuantity whichever path is taken, including while the dialog
                        // is open.
                        ReduceExistingLineQuantities(quickEntryActivity, contractDetails, contractQuantity);

                        // A metered delivery among the contract lines, or a branch that does not
                        // restrict gallons, means the excess goes straight onto an overage line.
                        if (contractDetails.Any(d => d.MeterSalesNumber > 0) || !QuickEntryInvoice.Instance.RestrictGallonsSold)
                        {
                            CreateOverageMiscellaneousItem(quickEntryActivity, contractProduct, overageQuantity, customerPrice, contractDetails);
                        }
                        else if (QuickEntryInvoice.Instance.RestrictGallonsSold)
                        {
                            // If there are no deliveries involved, we can restrict the sale quantities
                            sufficientGallons = false;

                            // Show returns at once, so the method returns false while the user's
                            // choice is still pending, and the buttons act later.
                            var alert = new AlertDialog.Builder(quickEntryActivity)
                                .SetCancelable(false)
                                .SetMessage(string.Format(quickEntryActivity.GetString(Resource.String.quick_entry_gallons_restricted), contractQuantity, totalQuantity, totalQuantity - contractQuantity, customerPrice))
                                .SetPositiveButton(string.Format(quickEntryActivity.GetString(Resource.String.quick_entry_gallons_restricted_yes), ContractGallonsAvailable), (alertDialogSender, alertDialogEventArgs) =>
                                {
                                    // Choosing yes keeps the lines capped and adds no overage
                                    // line; the totals are refreshed and the user is told to make
                                    // a separate sale.
                                    quickEntryActivity.UpdateTotals();

                                    var infoBox = new AlertDialog.Builder(quickEntryActivity)
                                                        .SetCancelable(false)
                                                        .SetMessage(string.Format(quickEntryActivity.GetString(Resource.String.quick_entry_gallons_restricted_additional_sale), contractQuantity))
                                                        .SetPositiveButton(Resource.String.generic_ok, (a,b) => { })
                                                        .Create();

                                    infoBox.Show();
                                })
                                .SetNegativeButton(quickEntryActivity.GetString(Resource.String.quick_entry_gallons_restricted_no), (alertDialogSender, alertDialogEventArgs) =>
                                {
                                    // Choosing no bills the excess as an overage line at
                                    // customerPrice.
                                    CreateOverageMiscellaneousItem(quickEntryActivity, contractProduct, overageQuantity, customerPrice, contractDetails);

                                    var infoBox = new AlertDialog.Builder(quickEntryActivity)
                                        .SetCancelable(false)
                                        .SetMessage(quickEntryActivity.GetString(Resource.String.quick_entry_gallons_restricted_miscellaneous))
                                        .SetPositiveButton(Resource.String.generic_ok, (a,b) => { })
                                        .Create();

                                    infoBox.Show();
                                })
                                .Create();

                            alert.Show();
                        }
                        else
                        {
                            CreateOverageMiscellaneousItem(quickEntryActivity, contractProduct, overageQuantity, customerPrice, contractDetails);
                        }
                    }
                }
            }

            return sufficientGallons;
        }

        private static void CreateOverageMiscellaneousItem(QuickEntryActivity quickEntryActivity, Product contractProduct, decimal overageQuantity, decimal customerPrice, List<TransactionInvoiceDetail> contractDetails)
        {
            // Future orders get the overage as a forward-sales line, and other sale types get a
            // normal line on the current stop.
            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
            {
                // A positive gratis reason on the first contract line is carried to the overage
                // line; otherwise null is passed.
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ForwardSalesAdd(contractProduct.ID, overageQuantity, customerPrice, contractDetails[0].GratisReasonID > 0 ? contractDetails[0].GratisReasonID : null, LineItemType.ForwardSales);
            }
            else
            {
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(contractProduct.ID, overageQuantity, customerPrice, contractDetails[0].GratisReasonID > 0 ? contractDetails[0].GratisReasonID : null);
            }

            // Refreshes the activity's totals so they include the new line.
            quickEntryActivity.UpdateTotals();
        }

        private void ReduceExistingLineQuantities(QuickEntryActivity quickEntryActivity, List<TransactionInvoiceDetail> contractDetails, decimal contractQuantity)
        {
            decimal contractQuantitySold = 0;

            for (int i = 0; i < contractDetails.Count; i++)
            {
                if (contractQuantitySold + contractDetails[i].Quantity > contractQuantity)
                {
                    decimal quantity = contractQuantitySold + contractDetails[i].Quantity - contractQuantity;

                    // A line tied to a default product list item has its quantity set through that
                    // item rather than directly on the detail.
                    DefaultProductListItem product = AllDefaultProducts.Find(d => d.InvoiceDetail.GUID == contractDetails[i].GUID);

                    if (product == null)
                    {
                        contractDetails[i].Quantity = contractQuantity - contractQuantitySold;
                    }
                    else
                    {
                        product.Quantity = contractQuantity - contractQuantitySold;
                    }

                    // Pinning the running total at the cap makes each later non-zero line take the
                    // branch above and be set to zero.
                    contractQuantitySold = contractQuantity;
                }
                else
                {
                    contractQuantitySold += contractDetails[i].Quantity;
                }
            }

            quickEntryActivity.UpdateTotals();
        }

        internal void ApplyFullPaymentDiscounts()
        {
            if (QuickEntryInvoice.Instance.CustomerInvoice.CheckForFullPaymentDiscount)
            {
                foreach (var detail in AllSaleDetails)
                {
                    if (detail.Product.IsFullPaymentDiscountProduct)
                    {
                        // The existence check keeps repeated calls from stacking a second
                        // full-payment discount on a line, yet ApplyDiscounts still runs each
                        // time.
                        if (!detail.Discounts.Where(d => d.DiscountType == InvoiceDetailDiscountType.FullPayment).Any())
                        {
                            // The amount and percentage come from handheld class settings, so
                            // every qualifying line gets the same discount.
                            detail.Discounts.Add(new TransactionInvoiceDetailDiscount()
                            {
                                DiscountType = InvoiceDetailDiscountType.FullPayment,
                                DiscountAmount = DataAccess.HandheldClassSettings.FullPaymentDiscountAmount,
                                DiscountPercent = DataAccess.HandheldClassSettings.FullPaymentDiscountByPercentage
                            });
                        }

                        detail.ApplyDiscounts();
                    }
                }

                // The flag is set whenever the check is enabled, even if no line qualified.
                QuickEntryInvoice.Instance.CustomerInvoice.AppliedFullPaymentDiscount = true;
            }
        }

        internal void ConfirmFullPaymentDiscounts(bool showPrompt = false)
        {
            if (QuickEntryInvoice.Instance.CustomerInvoice.AppliedFullPaymentDiscount)
            {
                    // The Discounts total is the payments, totalled as a negative number, so it is
                    // negated before comparing. The full-payment discount is withdrawn when less
                    // than the invoice total was paid.
                    if ((-Total(TotalType.Discounts)) < InvoiceTotal)
                    {
                        bool discountRemoved = false;
                        AllSaleDetails.ForEach(d =>
                        {
                            if (d.Product.IsFullPaymentDiscountProduct)
                            {
                                // Only lines that still hold OriginalPriceBeforeDiscount are
                                // restored, and clearing it afterwards means a second call
                                // restores nothing more.
                                if (d.OriginalPriceBeforeDiscount != null)
                                {
                                    d.Price = d.OriginalPriceBeforeDiscount.Value;
                                    d.OriginalPriceBeforeDiscount = null;
                                    // Clearing PriceOverride lets the restored price be treated as
                                    // an ordinary price again.
                                    d.PriceOverride = false;

                                    discountRemoved = true;
                                }
                            }
                        });

                        // The price-list group discounts are recalculated and
                        // PaymentDiscountRemoved is raised only when at least one price was
                        // actually restored.
                        if (discountRemoved)
                        {
                            AdvancedPricing.CalculateDiscountPriceListGroupDiscounts();
                            PaymentDiscountRemoved?.Invoke(this, new EventArgs());
                        }

                        // This clears the flag on this invoice instance, while the check above
                        // reads the singleton's invoice.
                        AppliedFullPaymentDiscount = false;
                    }
            }
        }
    }
}
