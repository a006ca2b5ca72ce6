/*
 * Lets the user spread the "get" part of a promotion across the products of a promotional price
 * class, then adds the chosen lines to the current invoice. OnCreate reads the promotion, class
 * and taken count from the intent. It multiplies the class's Get detail quantity by the taken
 * count to get the allowance. It then builds one in-memory row per class product, each with the
 * Get pricing copied in, a quantity of zero and a stock figure taken from truck status. Tapping a
 * row opens DefaultProductQuantityPopupActivity with a cap, and OnActivityResult writes the
 * returned quantity into the checked row. Continue checks the remainder and TakePromotion posts
 * every row before finishing with an Ok result. The row adapter holds the same list instance, so
 * edits show once it is notified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PromotionalGetClassProductQuantitiesActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivityAttribute(TitleResourceId = Resource.String.promotional_pricing_class_get_quantities)]
    public class PromotionalGetClassProductQuantitiesActivity : MangoMobileActivity
    {
        private ListView lstProducts;
        private ImageButton btnContinue;
        /// <summary>
        /// Rows are built in memory here, not read from the database, and the adapter holds this
        /// same list instance.
        /// </summary>
        private List<PromotionalPriceDetail> productList;
        private long promotionalPriceID;
        private long promotionalPriceClassID;
        /// <summary>
        /// Number of times the promotion is being taken; it defaults to 1 and is passed back
        /// unchanged in the result.
        /// </summary>
        private int takenQuantity;
        /// <summary>
        /// Total units the user may share among the rows, for example a Get quantity of 2 taken 3
        /// times gives 6.
        /// </summary>
        private decimal quantityAllowed;

        private TextView lblSelected;
        private bool requireAllQuantity; //true if need all or nothing. false if user can select partial quantity

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create your application here
            SetContentView(Resource.Layout.PromotionalGetClassProductQuantitiesView);

            // Both IDs default to 0 when the caller did not supply them.
            promotionalPriceID = this.Intent.GetLongExtra("PromotionalPriceID", 0);
            promotionalPriceClassID = this.Intent.GetLongExtra("PromotionalPriceClassID", 0);
            takenQuantity = this.Intent.GetIntExtra("TakenQuantity", 1);
            requireAllQuantity = this.Intent.GetBooleanExtra("RequireAllQuantity", false);

            btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += btnContinue_Click;

            // The single Get detail for this promotion and class supplies the quantity and the
            // pricing that every row copies.
            var promotionalGetDetail = DataAccess.Database.Find<PromotionalPriceDetail>(find => find.PromotionalPriceID == promotionalPriceID
                                                                                    && find.PromotionalPriceClassID == promotionalPriceClassID
                                                                                    && find.Type == PromotionalUseType.Get);

            // With a Get quantity of 2 and a taken count of 3, the allowance is 6 units.
            quantityAllowed = promotionalGetDetail.Quantity * takenQuantity;

            lblSelected = FindViewById<TextView>(Resource.Id.lblSelected);

            TruckStatusHelper truckStatusHelper = new TruckStatusHelper();

            // Truck stock per product, searched below by product ID to work out each row's
            // in-stock quantity.
            List<TruckStatusData> truckStatus = truckStatusHelper.GetTruckStatusData(false, false, false, false);

            //Get Items for promotion
            List<OutOfStockHelper.OutOfStockCombinedProduct> outOfStockCombinedProductList = OutOfStockHelper.GetCombinedProductList();

            // One row per product listed in the class; only ProductID is set here and the loop
            // below fills the rest.
            productList =
                DataAccess.Database.Table<PromotionalPriceClassDetail>()
                    .Where(find => find.PromotionalPriceClassID == promotionalPriceClassID)
                    .Select(select => new PromotionalPriceDetail
                    {
                        ProductID = select.ProductID
                    })
                    .ToList();

            // Class products missing from the product table are left out, since the stock lookup
            // below, TakePromotion and the row click read the product of every row.
            productList.RemoveAll(delegate (PromotionalPriceDetail d) { return DataAccess.Database.Find<Product>(d.ProductID.Value) == null; });

            // Each row gets the Get detail's pricing so TakePromotion can price rows one by one.
            // Quantity starts at 0, so the label first reads 0 out of the allowance.
            foreach (PromotionalPriceDetail promotionalPriceDetail in productList)
            {
                promotionalPriceDetail.PromotionalPriceID = promotionalGetDetail.PromotionalPriceID;
                promotionalPriceDetail.PromotionalPriceClassID = promotionalGetDetail.PromotionalPriceClassID;
                promotionalPriceDetail.Price = promotionalGetDetail.Price;
                promotionalPriceDetail.DiscountedPercentage = promotionalGetDetail.DiscountedPercentage;
                promotionalPriceDetail.GratisReasonID = promotionalGetDetail.GratisReasonID;
                promotionalPriceDetail.Type = promotionalGetDetail.Type;
                promotionalPriceDetail.Quantity = 0;
                // Every row has a product here: class details always carry a product ID, and rows
                // whose product is missing were left out above.
                if (promotionalPriceDetail.ProductID != null)
                {
                    Product product = DataAccess.Database.Find<Product>(promotionalPriceDetail.ProductID.Value);
                    decimal realtedProductQuantityInTruck = 0;
                    // Stock is counted against the lowest product in the relation chain so that
                    // different pack sizes of one item add up together.
                    Product lowestBaseRealtionProduct = product.GetBottomRelationProduct();     //lowest product in relation chain 

                    // Every product whose base relation is that lowest product, plus the lowest
                    // product itself, makes up the family whose truck stock is summed.
                    List<Product> realtedProductsList = DataAccess.Database.Table<Product>().Where(find => find.BaseRelationProductCode == lowestBaseRealtionProduct.Code || find.Code == lowestBaseRealtionProduct.Code).ToList();

                    OutOfStockHelper.OutOfStockCombinedProduct outOfStockCombinedProduct = outOfStockCombinedProductList.Find(delegate (OutOfStockHelper.OutOfStockCombinedProduct OoSCombPrd) { return OoSCombPrd.Product.ID == lowestBaseRealtionProduct.ID; });

                    // Each family member's truck quantity is turned into lowest-base units and
                    // added. For example, if GetQuantityInLowestBase turns 2 cases into 24 units
                    // and the base product itself has 5, the sum is 29.
                    foreach (Product realtedProduct in realtedProductsList)
                    {
                        TruckStatusData truckStatusData = truckStatus.Find(delegate (TruckStatusData row) { return row.ProductID == realtedProduct.ID; });
                        if (truckStatusData != null)
                        {
                            realtedProductQuantityInTruck += realtedProduct.GetQuantityInLowestBase(truckStatusData.Quantity);
                        }
                    }
                    // Quantity that the combined out-of-stock list already records for the same
                    // base product is taken off, for example 29 - 4 = 25.
                    if (outOfStockCombinedProduct != null)
                    {
                        realtedProductQuantityInTruck -= outOfStockCombinedProduct.Quantity;
                    }
                    // Stored in lowest-base units. It is used both to drop empty rows below and to
                    // cap the popup in lstProducts_ItemClick.
                    promotionalPriceDetail.InStockQuantity = realtedProductQuantityInTruck;
                }

            }

            // Rows are removed only when out-of-stock sales are prohibited and the sale is a
            // delivery, and only when their stock comes to exactly zero.
            if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.ProhibitSale && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Delivery)
            {
                productList.RemoveAll(delegate (PromotionalPriceDetail d) { return d.InStockQuantity == 0; });
            }

            lstProducts = FindViewById<ListView>(Resource.Id.lstProducts);
            lstProducts.FastScrollEnabled = true;
            lstProducts.ItemClick += lstProducts_ItemClick;
            // Single choice makes the tapped row the checked one, and OnActivityResult uses
            // CheckedItemPosition to know which row the popup edited.
            lstProducts.ChoiceMode = ChoiceMode.Single;
            lstProducts.SetSelector(Resource.Drawable.list_row_background);

            // The adapter receives this list itself, so quantities set in OnActivityResult appear
            // after NotifyDataSetChanged.
            lstProducts.Adapter = new PromotionalGetClassProductQuantitiesRowAdapter(this, productList);


            // The header shows the same product code column as the rows, which make the same
            // branch setting check.
            if (DataAccess.BranchSettings.ShowSecondaryProductCode)
            {
                FindViewById<TextView>(Resource.Id.lblProductCode).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.lblProductCode2).Visibility = ViewStates.Visible;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.lblProductCode).Visibility = ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.lblProductCode2).Visibility = ViewStates.Gone;
            }

            SetSelectedLabel();
        }
        private void SetSelectedLabel()
        {
            // Shows the sum of row quantities against the allowance, for example "4 of 6". It runs
            // once on create and again after each popup result.
            lblSelected.Text = string.Format(GetString(Resource.String.selected_out_of_quantity), productList.Sum(sum => sum.Quantity), quantityAllowed);
        }
        public override void OnBackPressed()
        {
            // All-or-nothing screens return FirstUser rather than Canceled, so the caller can tell
            // a refused promotion from an ordinary back press.
            if (requireAllQuantity)
            {
                this.SetResult(Result.FirstUser);
            }
            else
            {
                this.SetResult(Result.Canceled);
            }

            base.OnBackPressed();
        }
        void btnContinue_Click(object sender, EventArgs e)
        {

            // Allowance minus what the rows hold, for example 6 - 4 leaves 2.
            decimal quantityRemaining = quantityAllowed - productList.Sum(sum => sum.Quantity);

            if (requireAllQuantity)
            {
                // Any remainder other than zero blocks continuing, and the message shows how much
                // is still to be chosen.
                if (quantityRemaining != 0) //Need to Collect all quantity
                {
                    //show error pop up: force to select all quantities
                    AlertDialog alertDialog = new AlertDialog.Builder(this)
                    .SetMessage(string.Format(GetString(Resource.String.must_select_all_promotional_quantities_case_qty), quantityRemaining))
                    .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) => {

                    })
                    .Create();

                    alertDialog.Show();
                }
                else //All quantity as been taken
                {
                    this.TakePromotion();
                }
            }
            else 
            {
                // When partial quantities are allowed, taking less than the allowance first needs
                // a Yes. Cancel leaves the screen open for more changes.
                if (quantityRemaining != 0)
                {
                    AlertDialog confirmPromotionSetting = new AlertDialog.Builder(this)
                                                            .SetMessage(Resource.String.do_you_want_to_continue_to_collect_the_promotion)
                                                            .SetPositiveButton(Resource.String.YES, (alertDialogSender, alertDialogEventArgs) =>
                                                                {
                                                                    this.TakePromotion();
                                                                })
                                                            .SetNegativeButton(Resource.String.cancel, (alertDialogSender, alertDialogEventArgs) =>
                                                                {

                                                                })
                                                            .SetCancelable(false)
                                                            .Create();

                    confirmPromotionSetting.Show();
                }
                else
                {
                    this.TakePromotion();
                }
            }

        }
        private void TakePromotion()
        {
            // Read only for its Code, which forward-sale lines carry; a missing promotion gives an
            // empty code.
            PromotionalPrice promotionalPrice = DataAccess.Database.Table<PromotionalPrice>().Where(d => d.ID == promotionalPriceID).FirstOrDefault();

            Intent returnData = new Intent();
            returnData.PutExtra("PromotionalPriceID", promotionalPriceID);
            returnData.PutExtra("TakenQuantity", takenQuantity);
            // The Ok result is set before the lines are added, and Finish at the end hands it back
            // with the promotion ID and taken count.
            this.SetResult(Result.Ok, returnData);

            // Every remaining row is posted, including rows whose quantity was left at zero.
            foreach (PromotionalPriceDetail promotionalPriceDetail in productList)
            {
                decimal value;
                Product product = DataAccess.Database.Find<Product>(promotionalPriceDetail.ProductID.Value);

                // A positive gratis reason makes the line free. A zero discount uses the Get
                // detail's fixed price. Otherwise the customer's regular price for the product is
                // reduced by the percentage.
                if (promotionalPriceDetail.GratisReasonID.HasValue && promotionalPriceDetail.GratisReasonID > 0)
                {
                    value = 0;
                }
                else if (promotionalPriceDetail.DiscountedPercentage == 0)
                {
                    value = promotionalPriceDetail.Price;
                }
                else
                {
                    //get price - exclude promotion
                    value = Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop, product, null, 1, false, false);
                    // For example, a regular price of 10 with a 25 percent discount gives 10 - 2.5
                    // = 7.5.
                    value -= (value * (promotionalPriceDetail.DiscountedPercentage / 100));
                }

                // Deliveries add the line through AddPromotionalProduct. Other sale types go
                // through ForwardSalesAdd with the row's quantity and the promotion code.
                if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Delivery)
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.AddPromotionalProduct(promotionalPriceDetail, value, 1);
                }
                else
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSalesAdd(promotionalPriceDetail.ProductID.Value,
                                                                                           promotionalPriceDetail.Quantity,
                                                                                           value,
                                                                                           promotionalPriceDetail.GratisReasonID,
                                                                                           Data.Enum.LineItemType.Promotional,
                                                                                           promotionalPrice?.Code ?? "",
                                                                                           false);
                }
            }

            Finish();
        }
        /// <summary>
        /// Opens the quantity popup for the tapped row with a cap that depends on whether any
        /// allowance is left.
        /// </summary>
        void lstProducts_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            decimal allowedQuanityToSet;

            // While allowance remains, the cap is the remaining allowance, further limited by the
            // row's stock when out-of-stock delivery sales are prohibited. For example, with
            // allowance 6, 4 selected and stock 1, the cap is 1.
            if (quantityAllowed - productList.Sum(sum => sum.Quantity) > 0) // Still got allocation to select
            {
                if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.ProhibitSale && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Delivery)
                {
                    allowedQuanityToSet = Math.Min(productList[e.Position].InStockQuantity, quantityAllowed - productList.Sum(sum => sum.Quantity));
                }
                else
                {
                    allowedQuanityToSet = quantityAllowed - productList.Sum(sum => sum.Quantity);
                }

                Intent promotionalQuantityCaptureActivity = new Intent(this, typeof(DefaultProductQuantityPopupActivity));
                promotionalQuantityCaptureActivity.PutExtra("ProductID", productList[e.Position].ProductID.Value);
                promotionalQuantityCaptureActivity.PutExtra("CurrentQuantity", (double)productList[e.Position].Quantity);
                promotionalQuantityCaptureActivity.PutExtra("AllowedQuantity", (double)allowedQuanityToSet);

                // The list's resource ID serves as the request code, and OnActivityResult matches
                // it.
                StartActivityForResult(promotionalQuantityCaptureActivity, Resource.Id.lstProducts);
            }
            else
            {
                // Once the allowance is used up, an empty row cannot take more. A row that already
                // holds a quantity can still be edited, but never above its current quantity or
                // its stock.
                if (productList[e.Position].Quantity == 0)
                {
                    AlertDialog alertDialog = new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.cannot_capture_passed_allowed)
                    .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                    {

                    })
                    .Create();

                    alertDialog.Show();
                }
                else
                {
                    if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.ProhibitSale && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Delivery)
                    {
                        allowedQuanityToSet = Math.Min(productList[e.Position].InStockQuantity, productList[e.Position].Quantity);
                    }
                    else
                    {
                        allowedQuanityToSet = productList[e.Position].Quantity;
                    }

                    Intent promotionalQuantityCaptureActivity = new Intent(this, typeof(DefaultProductQuantityPopupActivity));
                    promotionalQuantityCaptureActivity.PutExtra("ProductID", productList[e.Position].ProductID.Value);
                    promotionalQuantityCaptureActivity.PutExtra("CurrentQuantity", (double)productList[e.Position].Quantity);
                    promotionalQuantityCaptureActivity.PutExtra("AllowedQuantity", (double)allowedQuanityToSet);

                    StartActivityForResult(promotionalQuantityCaptureActivity, Resource.Id.lstProducts);
                }
            }


        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an Ok result from the popup changes anything; a cancelled popup leaves the
            // row's quantity as it was.
            if (requestCode == Resource.Id.lstProducts && resultCode == Result.Ok)
            {
                // The popup returns a double, cast here to decimal; a missing extra counts as 0.
                decimal quantity = (decimal)data.GetDoubleExtra("NewQuantity", 0);
                // The new quantity replaces the row's old quantity rather than adding to it.
                productList[lstProducts.CheckedItemPosition].Quantity = quantity;
                ((PromotionalGetClassProductQuantitiesRowAdapter)lstProducts.Adapter).NotifyDataSetChanged();

                SetSelectedLabel();
            }
        }
    }

    /// <summary>
    /// Renders each row of the shared promotional list with its product code, description and
    /// chosen quantity.
    /// </summary>
    public class PromotionalGetClassProductQuantitiesRowAdapter : BaseAdapter
    {
        Activity activity;
        

        List<PromotionalPriceDetail> productList;

        public PromotionalGetClassProductQuantitiesRowAdapter(Activity activity, 
                                                                List<PromotionalPriceDetail> productList
                                                              )
        {
            this.activity = activity;
            this.productList = productList;
        }

        public override int Count
        {
            get
            {
                return productList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // could wrap a Contact in a Java.Lang.Object
            // to return it here if needed
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled views are reused, so code visibility and every text field are set again on
            // each call.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.promotional_get_class_products_row, null);

            if (DataAccess.BranchSettings.ShowSecondaryProductCode)
            {
                view.FindViewById<TextView>(Resource.Id.lblProductCode).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.lblProductCode2).Visibility = ViewStates.Visible;
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.lblProductCode).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.lblProductCode2).Visibility = ViewStates.Gone;
            }



            string productDescription = "";
            // Looks up by the row's nullable ProductID; a product that is not found leaves the
            // description empty.
            Product product = DataAccess.Database.Find<Product>(productList[position].ProductID);

            if (product != null)
            {
                productDescription = product.Description;
            }

            string DisplayCode = "";

            // A missing product leaves the code empty, like the description above.
            DisplayCode = product?.DisplayCode ?? "";

            if (DataAccess.BranchSettings.ShowSecondaryProductCode)
            {
                // Only the code label that the branch setting shows gets the bracketed code.
                view.FindViewById<TextView>(Resource.Id.lblProductCode2).Text = "[" + DisplayCode + "] ";
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.lblProductCode).Text = "[" + DisplayCode + "] ";
            }

            view.FindViewById<TextView>(Resource.Id.lblProductDescription).Text = productDescription;


            // Shows the decimal quantity as set by OnActivityResult, starting at 0.
            view.FindViewById<TextView>(Resource.Id.lblQuantity).Text = productList[position].Quantity.ToString();

            return view;
        }
    }
}
