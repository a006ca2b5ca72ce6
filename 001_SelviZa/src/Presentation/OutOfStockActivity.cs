/*
 * Lists the products returned by OutOfStockHelper and applies the handheld's out-of-stock setting
 * when Continue is pressed. Under ProhibitSale, each product's shortfall (order quantity minus
 * truck quantity) is taken off the current invoice. It comes first from default product lines with
 * the same ID, then from case sale lines of that product or of products whose base relation code
 * names it. Continue ends with Ok and back ends with Canceled, so the caller can tell the two
 * apart.
 */
using Android.App;
using Android.OS;
using Android.Widget;

using SelviZa.Common.BusinessLayer;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

using SelviZa.Data.Enum;

using System;

using System.Collections.Generic;


namespace SelviZa.Presentation
{
    [Activity(Label = "@string/OutOfStockActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.OutOfStockActivity)]
    public class OutOfStockActivity : SelviZaActivity
    {
        private ListView lstProducts;
        /// <summary>
        /// Kept in a field so Continue works on the same list the screen shows.
        /// </summary>
        private List<OutOfStockHelper.OutOfStockProduct> productList = new List<OutOfStockHelper.OutOfStockProduct>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.OutOfStock);
            this.FindViewById<ImageButton>(Resource.Id.btnContinue).Click += new System.EventHandler(this.btnContinue_Click);
            this.lstProducts = this.FindViewById<ListView>(Resource.Id.lstProducts);
            this.lstProducts.FastScrollEnabled = true;
            this.lstProducts.ChoiceMode = ChoiceMode.Single;
            this.lstProducts.SetSelector(Resource.Drawable.ListViewSelector);
            // The title depends on the setting; any other value keeps the layout's own title.
            if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.Warning)
            {
                this.FindViewById<TextView>(Resource.Id.lblOutOfStockTitle).Text = this.GetString(Resource.String.OutOfStockTitle);
            }
            else if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.ProhibitSale)
            {
                this.FindViewById<TextView>(Resource.Id.lblOutOfStockTitle).Text = this.GetString(Resource.String.OutOfStockProhibitTitle);
            }

            productList = new OutOfStockHelper().GetOutOfStockList();
            this.lstProducts.Adapter = (IListAdapter)new OutOfStockRowAdapter(this, productList);
        }


        /// <summary>
        /// Only ProhibitSale changes invoice quantities; every other setting just closes the
        /// screen.
        /// </summary>
        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.ProhibitSale)
            {
                foreach (OutOfStockHelper.OutOfStockProduct product in productList)
                {
                    // Units still to remove for this product; each step below subtracts what it
                    // took from this pool.
                    decimal outOfStockQtyPool = product.OrderQuantity - product.TruckQuantity;
                    foreach (DefaultProductListItem defaultProduct in QuickEntryInvoice.Instance.CustomerInvoice.AllDefaultProducts)
                    {
                        // Matching default lines are emptied while the pool is larger than their
                        // quantity; the first line able to absorb the rest is reduced and the scan
                        // stops.
                        if (defaultProduct.ProductID == product.ProductID)
                        {
                            if (outOfStockQtyPool > defaultProduct.Quantity)
                            {
                                outOfStockQtyPool -= defaultProduct.Quantity;
                                defaultProduct.Quantity = 0;
                            }
                            else
                            {
                                defaultProduct.Quantity -= outOfStockQtyPool;
                                outOfStockQtyPool = 0;
                                break;
                            }
                        }
                    }

                    // The pool was used up by default products, so sale lines stay untouched.
                    if (outOfStockQtyPool <= 0)
                    {
                        continue;
                    }

                    // Matches the product itself or any product whose BaseRelationProductCode
                    // equals this product's code.
                    List<TransactionInvoiceDetail> standardProducts = QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.FindAll(find => find.ProductID == product.ProductID || find.Product.BaseRelationProductCode == product.ProductCode);
                    foreach (TransactionInvoiceDetail standardProductDetail in standardProducts)
                    {
                        // Only case lines are reduced; lines of other types keep their quantity.
                        if (standardProductDetail.Type != LineItemType.Case)
                        {
                            continue;
                        }

                        if (standardProductDetail.ProductCode != product.ProductCode)
                        {
                            // A related product's line is converted into this product's units by
                            // multiplying by BaseRelationQuantity before the pool is applied.
                            decimal qtyRemaining = standardProductDetail.Quantity * standardProductDetail.Product.BaseRelationQuantity;
                            if (outOfStockQtyPool > qtyRemaining)
                            {
                                outOfStockQtyPool -= qtyRemaining;
                                standardProductDetail.Quantity = 0;
                            }
                            else
                            {
                                qtyRemaining -= outOfStockQtyPool;
                                outOfStockQtyPool = 0;
                                // A whole multiple converts back exactly. For example, 24 units
                                // minus a pool of 12 leaves 12, which with a relation quantity of
                                // 12 gives a quantity of 1.
                                if (qtyRemaining % standardProductDetail.Product.BaseRelationQuantity == 0)
                                {
                                    standardProductDetail.Quantity = qtyRemaining / standardProductDetail.Product.BaseRelationQuantity;
                                }
                                else
                                {
                                    // Example: a quantity of 2 with BaseRelationQuantity 12 gives
                                    // 24 units, and a pool of 5 leaves 19. That is not a whole
                                    // multiple, so the line drops to Floor(19/12) = 1.
                                    standardProductDetail.Quantity = qtyRemaining >= 0 ? Math.Floor(qtyRemaining / standardProductDetail.Product.BaseRelationQuantity) : Math.Ceiling(qtyRemaining / standardProductDetail.Product.BaseRelationQuantity);
                                    // Adds back the leftover units that do not fill a whole
                                    // related case, 7 in the example above, as a new case line of
                                    // the out-of-stock product, priced for that quantity.
                                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(product.ProductID, qtyRemaining % standardProductDetail.Product.BaseRelationQuantity, Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, Product.Get(product.ProductCode), null, qtyRemaining % standardProductDetail.Product.BaseRelationQuantity, false, false), null, LineItemType.Case, null, -1, false);
                                }
                            }
                        }
                        else if (outOfStockQtyPool > standardProductDetail.Quantity)
                        {
                            // Same-code lines are already in this product's units, so they are
                            // drained directly; the break at the first line that absorbs the rest
                            // ends the scan.
                            outOfStockQtyPool -= standardProductDetail.Quantity;
                            standardProductDetail.Quantity = 0;
                        }
                        else
                        {
                            standardProductDetail.Quantity -= outOfStockQtyPool;
                            outOfStockQtyPool = 0;
                            break;
                        }
                    }
                }
            }
            // Ok tells the caller to proceed, whether or not any quantities changed.
            this.SetResult(Result.Ok);
            this.Finish();
        }

        public override void OnBackPressed()
        {
            // Canceled is set before base handling closes the activity, so the caller knows the
            // user backed out.
            this.SetResult(Result.Canceled);
            base.OnBackPressed();
        }
    }
}
