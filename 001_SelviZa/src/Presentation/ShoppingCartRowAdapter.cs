/*
 * Binds a list of shopping-cart entries to an Android list. Each entry becomes either a product
 * line or a totals or separator line, depending on whether it carries an invoice detail. For
 * product lines, GetView derives a displayed unit price and an undiscounted line total from branch
 * and handheld tax settings. It shows a discount amount for promoted lines and fills the
 * description, quantity, price and total texts. Entries without a detail become labelled totals
 * or, by a marker description, solid or dotted separators.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    public class ShoppingCartRowAdapter : BaseAdapter
    {
        Activity activity;
        /// <summary>
        /// Holds the caller's own list instance rather than a copy, so Count and GetView follow
        /// whatever the caller later puts in it.
        /// </summary>
        List<ShoppingCartRowAdapterData> detailList;
        /// <summary>
        /// One static instance is shared by every adapter; here it only builds the taxable marker
        /// appended to product descriptions.
        /// </summary>
        private static InvoiceUtility invoiceUtility = new InvoiceUtility();

        public ShoppingCartRowAdapter(Activity activity, List<ShoppingCartRowAdapterData> detailList)
        {
            this.activity = activity;
            this.detailList = detailList;
        }

        public override int Count
        {
            get { return detailList.Count; }
        }

        /// <summary>
        /// Rows are not exposed as Java objects; GetView reads detailList by position directly, so
        /// item and id lookups return fixed placeholder values.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView may hold a row of either kind, so both branches below set the
            // visibility of the sections they depend on.
            View view = convertView ?? activity.LayoutInflater.Inflate(
                Resource.Layout.DynamicShoppingCartRow, null);

            if (detailList[position].Detail != null)
            {
                var detail = detailList[position].Detail;

                var DiscountLayout = view.FindViewById<LinearLayout>(Resource.Id.DiscountLayout);

                decimal unitPrice;
                decimal nonDiscountedLineTotal;

                // Promoted lines start from the price before the discount, so the discount can be
                // shown as the gap between the real line total and an undiscounted one.
                if (detail.DiscountPromotion)
                {
                    // Tax is removed only when the branch's prices include tax but the handheld
                    // shows prices without it. The per-unit tax is the line tax divided by
                    // quantity, rounded to the price decimals. Example: original 10.00, line tax
                    // 1.50, quantity 3 gives 10.00 - 0.50 = 9.50.
                    unitPrice = ((HandheldClassSettings.STI_ShowPricesIncludingTax || !BranchSettings.SalesTaxInclusive) ?
                    detail.OriginalPriceBeforeDiscount.Value : detail.OriginalPriceBeforeDiscount.Value - Math.Round((detail.LineTax / detail.Quantity), BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero));
                    
                    // In that same case the undiscounted total is the tax-free unit price times
                    // quantity. Otherwise it is the original price times quantity, with
                    // package-plan and gratis lines counted at zero. Both results are rounded to
                    // the totals decimals.
                    nonDiscountedLineTotal = ((!HandheldClassSettings.STI_ShowPricesIncludingTax && BranchSettings.SalesTaxInclusive) ?
                        Math.Round(unitPrice * detail.Quantity, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero) :
                        Math.Round((detail.Quantity) * (detail.PackagePlanProduct || detail.GratisReasonID.HasValue ? 0 : detail.OriginalPriceBeforeDiscount.Value), BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero));

                    // The discount is the actual line total minus the undiscounted total. For
                    // example, 27.00 - 30.00 gives -3.00, so a price reduction comes out negative.
                    view.FindViewById<TextView>(Resource.Id.LineDiscountValue).Text = (detail.LineTotal - nonDiscountedLineTotal).ToTotalString(true);

                    DiscountLayout.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Without a promotion the same tax rule is applied to the current price.
                    unitPrice = ((HandheldClassSettings.STI_ShowPricesIncludingTax || !BranchSettings.SalesTaxInclusive) ?
                    detail.Price : detail.Price - Math.Round((detail.LineTax / detail.Quantity), BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero));
                    
                    // When no tax has to be removed, the stored line total is used as is.
                    // Otherwise the total is rebuilt from the tax-free unit price so that it
                    // matches the displayed price.
                    nonDiscountedLineTotal = ((HandheldClassSettings.STI_ShowPricesIncludingTax || !BranchSettings.SalesTaxInclusive) ?
                        detail.LineTotal : Math.Round(unitPrice * detail.Quantity, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero));

                    DiscountLayout.Visibility = ViewStates.Gone;
                }

                // Padding to nine characters right-aligns the quantity in its column.
                string sProductQuantity = Invoice.GetReverseNegativeQuantitiesOnInvoice(detail.Quantity).ToQuantityString(detail.Product).PadLeft(9);

                string sProductPriceWithoutCurrency = BranchSettings.HidePriceInformationOnQuickEntry ? "" : unitPrice.ToPriceString(false).Trim();
                // The first matching case wins: hidden prices give empty text, then a gratis line
                // shows the configured label (or GRATIS when that label is empty), then a
                // package-plan line shows PKG PLAN. Only otherwise does the undiscounted total
                // appear.
                string sLineTotalWithoutCurrency = BranchSettings.HidePriceInformationOnQuickEntry ? "" : detail.GratisReasonID.HasValue ? (HandheldClassSettings.GratisLabel.Length>0 ? HandheldClassSettings.GratisLabel : "GRATIS") : detail.PackagePlanProduct ? "PKG PLAN" : Invoice.GetReverseNegativeQuantitiesOnInvoice(nonDiscountedLineTotal).ToTotalString(true).Trim();

                // Product rows hide the totals and separator sections, which a view recycled from
                // a totals row may still be showing.
                view.FindViewById<LinearLayout>(Resource.Id.ProductDetail).Visibility = ViewStates.Visible;
                view.FindViewById<LinearLayout>(Resource.Id.TotalDetail).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.LineSeporator).Visibility = ViewStates.Gone;
                view.FindViewById<ImageView>(Resource.Id.DottedSeparator).Visibility = ViewStates.Gone;

                view.FindViewById<TextView>(Resource.Id.ProductNumber).Text = "[" + detail.Product.DisplayCode + "] ";
                // The green background marks a scanned row and is cleared on other rows, since a
                // recycled view may come from a scanned row.
                if (detailList[position].Scanned)
                {
                    view.FindViewById<LinearLayout>(Resource.Id.ProductDetail).SetBackgroundColor(Color.LightGreen);
                }
                else
                {
                    view.FindViewById<LinearLayout>(Resource.Id.ProductDetail).SetBackgroundColor(Color.Transparent);
                }

                var productDescription = detailList[position].Detail.Product.Description;
                // The taxable marker depends on the current invoice's primary-stop sales tax id.
                // It is appended only when it is non-blank after trimming.
                string sTaxableString = invoiceUtility.GetTaxableString(QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.SalesTaxId, detail).Trim();
                if (sTaxableString.Length > 0)
                {
                    productDescription = productDescription + " " + sTaxableString;
                }
                // Rent lines may swap the product description for the rent cycle's description,
                // but only when the branch setting asks for it.
                if (detailList[position].Detail.Type == LineItemType.RENT && detailList[position].Detail.RentalListItem != null && BranchSettings.UseProductDescriptionForRent)
                {
                    try
                    {
                        // Rent number 1 or 2 picks the matching period code; any other number
                        // falls back to the third code.
                        var rentCycle = detailList[position].Detail.RentNumber == 1 ? detailList[position].Detail.RentalListItem.RentPeriodCode1 : detailList[position].Detail.RentNumber == 2 ? detailList[position].Detail.RentalListItem.RentPeriodCode2 : detailList[position].Detail.RentalListItem.RentPeriodCode3;
                        var cycle = Database.Get<EquipmentRentCycle>(data => data.Code == rentCycle);
                        if (cycle != null)
                        {
                            productDescription = cycle.Description;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is logged and the row keeps the product description, so
                        // one bad rent record does not stop the row from being drawn.
                        var logging = Common.BusinessLayer.Interface.Logging.SetupLogging();
                        logging.Debug(LoggingType.Error, "Issue with rent cycle lookup", ex, true);
                    }
                }
                view.FindViewById<TextView>(Resource.Id.ProductDescription).Text = productDescription;
                view.FindViewById<TextView>(Resource.Id.Quantity).Text = sProductQuantity;
                view.FindViewById<TextView>(Resource.Id.UnitPrice).Text = sProductPriceWithoutCurrency;
                view.FindViewById<TextView>(Resource.Id.LineTotal).Text = sLineTotalWithoutCurrency;

                if (BranchSettings.HidePriceInformationOnQuickEntry)
                {
                    // The discount value is set only for promoted lines, so hiding prices blanks
                    // it here; the discount section's visibility stays as set above.
                    view.FindViewById<TextView>(Resource.Id.LineDiscountValue).Text = "";
                }
            }
            else
            {
                // Entries without a detail are totals, separators or plain captions, so the
                // product section is hidden and both separators start hidden before the marker
                // checks.
                view.FindViewById<LinearLayout>(Resource.Id.ProductDetail).Visibility = ViewStates.Gone;
                view.FindViewById<ImageView>(Resource.Id.DottedSeparator).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.LineSeporator).Visibility = ViewStates.Gone;

                // Description-only entries hide the value text and show just the caption.
                view.FindViewById<TextView>(Resource.Id.TotalPlaceholder).Visibility = (detailList[position].OnlyDescription) ? ViewStates.Gone : ViewStates.Visible;

                // A description of exactly --- draws a solid line and one of ..... draws a dotted
                // line, each in place of the totals section.
                if (detailList[position].TotalDescription.Equals("---"))
                {
                    view.FindViewById<LinearLayout>(Resource.Id.LineSeporator).Visibility = ViewStates.Visible;
                    view.FindViewById<LinearLayout>(Resource.Id.TotalDetail).Visibility = ViewStates.Gone;
                }
                else if (detailList[position].TotalDescription.Equals("....."))
                {
                    view.FindViewById<ImageView>(Resource.Id.DottedSeparator).Visibility = ViewStates.Visible;
                    view.FindViewById<LinearLayout>(Resource.Id.TotalDetail).Visibility = ViewStates.Gone;
                }
                else
                {
                    view.FindViewById<LinearLayout>(Resource.Id.TotalDetail).Visibility = ViewStates.Visible;

                    // Unit-code summaries format the total as a quantity; all other totals are
                    // formatted as amounts.
                    if (detailList[position].UnitCodeSummary)
                    {
                        view.FindViewById<TextView>(Resource.Id.TotalDescription).Text = detailList[position].TotalDescription;
                        view.FindViewById<TextView>(Resource.Id.TotalPlaceholder).Text = detailList[position].Total.ToQuantityString();
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.TotalDescription).Text = detailList[position].TotalDescription;
                        view.FindViewById<TextView>(Resource.Id.TotalPlaceholder).Text = detailList[position].Total.ToTotalString(false);
                    }
                }
            }

            return view;
        }
    }
}
