/*
 * Lets the operator pick one of the promotions available to the invoice held by
 * QuickEntryInvoice.Instance and records the deal on it. OnCreate loads the promotions from
 * BuyGets and binds them to lstPromotions. A tap shows the promotion's Get rows and a long press
 * shows its Buy rows, and either one enables Continue. Continue settles the quantity, either at
 * once or through PromotionalTakePromotionActivity, and TakePromotion then records the deal, adds
 * product lines or opens a class screen. OnActivityResult handles both child screens by request
 * code, and GetData rebuilds the list, closing the screen once nothing is left. The checked row of
 * lstPromotions indexes promotionList throughout, and takenWithProducts carries state across the
 * class screen round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;

using SelviZa.Data.Enum;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Screen that offers buy/get promotions for the current invoice; all changes go straight into
    /// QuickEntryInvoice.Instance.CustomerInvoice rather than being passed back in the result
    /// intent.
    /// </summary>
    [Activity(Label = "@string/PromotionalAvailableActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.PromotionalAvailableActivity)]
    public class PromotionalAvailableActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Single-choice list; its CheckedItemPosition is used as the index into promotionList by
        /// Continue, TakePromotion and OnActivityResult, which works because its adapter is built
        /// from that same list.
        /// </summary>
        private ListView lstPromotions;

        /// <summary>
        /// Shows the Get or Buy rows of the last promotion tapped or long-pressed; GetData clears
        /// it after each change.
        /// </summary>
        private ListView lstDetails;

        /// <summary>
        /// Enabled by the item click and long-click handlers; while disabled, no Continue click can
        /// happen.
        /// </summary>
        private ImageButton btnContinue;

        /// <summary>
        /// Rebuilt by GetData after every recorded deal, so positions always refer to the adapter
        /// currently on lstPromotions.
        /// </summary>
        List<PromotionalPrice> promotionList;

        // Set when the promotion's own Get products recorded the deal, so the class screen's
        // return does not record it again.
        private bool takenWithProducts;

        /// <summary>
        /// Builds the promotion list from the invoice's customer, its promotion-relevant details
        /// and the deals already taken, then wires both lists.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            this.logging.Debug(LoggingType.Trace, "PromotionalAvailableActivity - OnCreate - Begin", true);

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PromotionalAvailableActivity);

            this.btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Enabled = false;
            btnContinue.Click += new System.EventHandler(this.btnContinue_Click);

            // Passing PromotionalDealsTaken lets BuyGets exclude or reduce promotions already used
            // on this invoice; GetData repeats the same call after each change.
            this.promotionList = BuyGets.GetAvailiblePromotions(QuickEntryInvoice.Instance.CustomerInvoice.Customer, QuickEntryInvoice.Instance.CustomerInvoice.GetDetailsForPromotions(), QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken);

            lstPromotions = FindViewById<ListView>(Resource.Id.lstPromotionalHeader);
            lstPromotions.FastScrollEnabled = true;
            lstPromotions.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(this.lstPromotions_ItemClick);
            lstPromotions.ItemLongClick += new System.EventHandler<AdapterView.ItemLongClickEventArgs>(this.lstPromotions_ItemLongClick);
            lstPromotions.ChoiceMode = ChoiceMode.Single;
            lstPromotions.SetSelector(Resource.Drawable.custom_select_listrow);
            lstPromotions.Adapter = new PromotionalAvailableRowAdapter(this, promotionList);

            lstDetails = FindViewById<ListView>(Resource.Id.lstPromotionalDetails);
            lstDetails.FastScrollEnabled = true;
            lstDetails.ChoiceMode = ChoiceMode.Single;
            lstDetails.SetSelector(Resource.Drawable.custom_select_listrow);

            // The header shows the same code column that PromotionalAvailableDetailsRowAdapter
            // fills, so headings and row values line up.
            if (DataAccess.BranchSettings.ShowSecondaryProductCode)
            {
                FindViewById<TextView>(Resource.Id.txtPromotionalHedaerPrimaryCode).Visibility = Android.Views.ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.txtPromotionalHedaerSecondaryCode).Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.txtPromotionalHedaerPrimaryCode).Visibility = Android.Views.ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.txtPromotionalHedaerSecondaryCode).Visibility = Android.Views.ViewStates.Gone;
            }
            this.logging.Debug(LoggingType.Trace, "PromotionalAvailableActivity - OnCreate - End", true);
        }

        /// <summary>
        /// With a selection, decides how many times to take the promotion. For example,
        /// QualifiedQuantity 3 with RequireRedemptionOfFullQuantity set takes all 3 at once;
        /// without that flag the quantity screen is opened so the operator can choose; a
        /// QualifiedQuantity of 1 or less takes it once.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            if (this.lstPromotions.CheckedItemPosition > -1)
            {
                if(this.promotionList[this.lstPromotions.CheckedItemPosition].QualifiedQuantity > 1)
                {
                    if (promotionList[lstPromotions.CheckedItemPosition].RequireRedemptionOfFullQuantity)
                    {
                        TakePromotion(promotionList[lstPromotions.CheckedItemPosition].QualifiedQuantity);
                    }
                    else
                    {
                        Intent intent = new Intent(this, typeof(PromotionalTakePromotionActivity));
                        intent.PutExtra("PromotionDescription", promotionList[lstPromotions.CheckedItemPosition].Description);
                        intent.PutExtra("QualifiedQuantity", promotionList[lstPromotions.CheckedItemPosition].QualifiedQuantity);

                        // The button's resource id doubles as the request code that
                        // OnActivityResult matches to read back TakenQuantity.
                        this.StartActivityForResult(intent, Resource.Id.btnContinue);
                    }
                }
                else
                {
                    TakePromotion(1);
                }
            }
            else
            {
                // No selection: if promotions exist and none of them demands full redemption, the
                // operator may confirm leaving without taking any; Yes finishes without setting a
                // result.
                if(promotionList.Count > 0)
                { 
                    if (!promotionList.Any(d => d.RequireRedemptionOfFullQuantity))
                    {
                        new Android.App.AlertDialog.Builder(this)
                            .SetMessage(Resource.String.PromotionalAllMustBeConsumed)
                            .SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                Finish();
                            })
                            .SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                // we do nothing
                            })
                            .SetCancelable(false)
                            .Create()
                            .Show();
                        return;
                    }
                }

                // Reached when the list is empty or at least one promotion requires full
                // redemption; in the latter case the operator is only told to pick one and stays
                // on the screen.
                if (promotionList.Count == 0)
                {
                    this.Finish();
                }
                else 
                {
                    new Android.App.AlertDialog.Builder(this)
                        .SetMessage(Resource.String.PromotionalSelectPromotion)
                        .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            // we do nothing

                        })
                        .Create()
                        .Show();
                }
            }
        }

        /// <summary>
        /// Records a taken deal on the invoice. An existing entry with the same ID only has its
        /// Quantity increased, so taking a promotion twice with 2 and then 1 leaves a single entry
        /// with Quantity 3; a new entry starts at 0 and copies the promotion's sales-amount,
        /// discount and use-all flags.
        /// </summary>
        private void AddPromotion(long promotionalPriceID, int takenQuantity, PromotionalPrice promotion)
        {
            PromotionalPriceTaken proTaken = QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken.Find(find => find.PromotionalPriceID == promotionalPriceID);

            // Add the promotion so it affects the pricing of all the other goods
            if (proTaken == null)
            {
                proTaken = new PromotionalPriceTaken();
                proTaken.PromotionalPriceID = promotionalPriceID;
                proTaken.Quantity = 0;
                proTaken.SalesAmountPromotion = promotion.BuySalesAmountPromotion;
                proTaken.DiscountPromotion = promotion.DiscountPromotion;
                proTaken.UseAllQuantity = promotion.UseAllBuyQuantitiesOnRedemption;
                QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken.Add(proTaken);
            }
            proTaken.Quantity += takenQuantity;
        }

        /// <summary>
        /// Recomputes the available promotions after the invoice changed, rebinds the list and
        /// clears the detail pane; when nothing is left the screen closes with Ok.
        /// </summary>
        private void GetData()
        {
            this.promotionList = BuyGets.GetAvailiblePromotions(QuickEntryInvoice.Instance.CustomerInvoice.Customer, QuickEntryInvoice.Instance.CustomerInvoice.GetDetailsForPromotions(), QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken);

            this.lstPromotions.Adapter = new PromotionalAvailableRowAdapter(this, this.promotionList);
            this.lstDetails.Adapter = null;

            if ((this.promotionList == null) || (this.promotionList.Count == 0))
            {
                this.SetResult(Result.Ok);
                this.Finish();
            }
        }

        /// <summary>
        /// Handles the two child screens, whose request codes are a button id and a layout id.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                // Take promotion.
                case Resource.Id.btnContinue:
                    if (resultCode == Result.Ok)
                    {
                        // A missing TakenQuantity extra yields 0, which is passed on to
                        // TakePromotion unchanged.
                        int takenQuantity = data.GetIntExtra("TakenQuantity", 0);
                        TakePromotion(takenQuantity);
                    }
                    
                    break;

                // Class product quantities.
                case Resource.Layout.PromotionalGetClassProductQuantities:
                    // On Ok the class screen returns the promotion ID and quantity; the deal is
                    // recorded here only if TakePromotion had not already recorded it while adding
                    // the promotion's own products, and the flags come from the promotion still
                    // checked in the list.
                    if (resultCode == Result.Ok)
                    {
                        int takenQuantity = data.GetIntExtra("TakenQuantity", 0);
                        long promotionalPriceID = data.GetLongExtra("PromotionalPriceID", 0);
                        if (!takenWithProducts)
                        {
                            AddPromotion(promotionalPriceID, takenQuantity, promotionList[this.lstPromotions.CheckedItemPosition]);
                        }
                        GetData();
                    }
                    else if (resultCode == Result.FirstUser)
                    {
                        ClearPromotion(this.promotionList[this.lstPromotions.CheckedItemPosition].ID);
                        GetData();
                    }
                    else if (takenWithProducts)
                    {
                        GetData();
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes all entries for that ID, not only the latest one, so quantities accumulated by
        /// AddPromotion are dropped together.
        /// </summary>
        private void ClearPromotion(long promotionalPriceId)
        {
            QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken.RemoveAll(d => d.PromotionalPriceID.Equals(promotionalPriceId)); 
        }

        /// <summary>
        /// Applies the checked promotion takenQuantity times. A discount promotion is recorded and
        /// applied to the primary stop directly. Otherwise each Get row either adds a product line
        /// or, when it names a class instead of a product, opens the class screen to choose
        /// products.
        /// </summary>
        private void TakePromotion(int takenQuantity)
        {
            long promotionalPriceID = this.promotionList[this.lstPromotions.CheckedItemPosition].ID;
            string promotionCode = this.promotionList[this.lstPromotions.CheckedItemPosition].Code;
            bool refreshData = false;
            bool classScreenOpened = false;

            if (this.promotionList[this.lstPromotions.CheckedItemPosition].DiscountPromotion)
            {
                refreshData = true;
                this.AddPromotion(promotionalPriceID, takenQuantity, this.promotionList[this.lstPromotions.CheckedItemPosition]);
                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ApplyDiscount(this.promotionList[this.lstPromotions.CheckedItemPosition]);
            }
            else
            {
                // Only Get rows matter here; Buy rows describe what qualified the customer and are
                // shown only by the long-press handler.
                List<PromotionalPriceDetail> details = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Get).ToList();

                foreach (PromotionalPriceDetail promotionalPriceDetail in details)
                {
                    if (promotionalPriceDetail.ProductID != null)
                    {
                        // refreshData stays false until the first product row, so the deal is
                        // recorded once per call however many products the promotion gives.
                        if (!refreshData)
                        {
                            this.AddPromotion(promotionalPriceID, takenQuantity, this.promotionList[this.lstPromotions.CheckedItemPosition]);
                        }
                        refreshData = true;

                        Product product = DataAccess.Database.Find<Product>(promotionalPriceDetail.ProductID.Value);

                        // Stays 0 when the row has a positive GratisReasonID, making those lines
                        // free.
                        decimal price = 0;

                        // Make sure we calculate the prices properly.
                        if (promotionalPriceDetail.GratisReasonID == null || promotionalPriceDetail.GratisReasonID <= 0)
                        {
                            if (promotionalPriceDetail.DiscountedPercentage == 0)
                            {
                                // We have sales amount, so set the price to it.
                                price = promotionalPriceDetail.Price;
                            }
                            else
                            {
                                // We have a percentage, so we need to calculate the sales amount.
                                price = Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop, product, null, 1);
                                // Percentage rows are priced off this customer's and stop's normal
                                // price for one unit of the product, reduced by
                                // DiscountedPercentage percent.
                                price -= (price * (promotionalPriceDetail.DiscountedPercentage / 100));
                            }
                        }

                        // Get the forward sales stuff take care of, so we can distinguish
                        // between old and new invocies.
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                        {
                            // For future orders both amount and value are scaled by takenQuantity:
                            // a row of 2 units taken 3 times adds 6 units at three times the unit
                            // price.
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSalesAdd(promotionalPriceDetail.ProductID.Value, promotionalPriceDetail.Quantity * takenQuantity, price * takenQuantity, promotionalPriceDetail.GratisReasonID, LineItemType.PromotionalVolumeAnd, promotionCode, false);
                        }
                        else
                        {
                            // Other sale types pass the detail row, unit price and multiplier to
                            // the stop, which builds the line itself.
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.AddPromotionalProduct(promotionalPriceDetail, price, takenQuantity);
                        }
                    }
                    else
                    {
                        // A row without a ProductID is treated as a class row, so
                        // PromotionalPriceClassID.Value is expected to be set.
                        Intent intent = new Intent(this, typeof(PromotionalGetClassProductQuantitiesActivity));
                        intent.PutExtra("PromotionalPriceID", promotionalPriceID);
                        intent.PutExtra("PromotionalPriceClassID", promotionalPriceDetail.PromotionalPriceClassID.Value);
                        intent.PutExtra("TakenQuantity", takenQuantity);
                        intent.PutExtra("RequireAllQuantity", this.promotionList[this.lstPromotions.CheckedItemPosition].RequireRedemptionOfFullQuantity);
                        classScreenOpened = true;
                        // The result returns under the layout id handled in OnActivityResult,
                        // where recording and the list rebuild happen.
                        this.StartActivityForResult(intent, Resource.Layout.PromotionalGetClassProductQuantities);
                    }
                }
            }
            
            // With a class screen open, the list is rebuilt only after it returns; a deal already
            // recorded here with the promotion's own products is not recorded again there.
            this.takenWithProducts = refreshData;
            // With a class screen open, the rebuild waits for its return; with no recorded change
            // there is nothing to refresh.
            if(refreshData && !classScreenOpened)
            {
                GetData();
            }
        }

        /// <summary>
        /// Shows the Get rows of the tapped promotion on a white background. When the first row
        /// names a class, one row per product in that class is appended, with Quantity -9999 so the
        /// detail adapter shows only the product and hides quantity and price.
        /// </summary>
        private void lstPromotions_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            long promotionalPriceID = this.promotionList[e.Position].ID;

            List<PromotionalPriceDetail> details = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Get).ToList();

            // See if we need to get list of class codes.
            if (details != null && details.Count > 0)
            {
                // Make sure we display all promotion class code information to the operator.
                if(details[0].PromotionalPriceClassID != null)
                {
                    // Only the first Get row's class is expanded; class IDs on later rows are not
                    // listed.
                    long promotionalPriceClassID = (long)details[0].PromotionalPriceClassID.Value;
                    List<PromotionalPriceClassDetail> classDetails = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(find => find.PromotionalPriceClassID == promotionalPriceClassID).ToList();

                    foreach (PromotionalPriceClassDetail classDetail in classDetails)
                    {
                        PromotionalPriceDetail promotionalPriceDetail = new PromotionalPriceDetail();
                        promotionalPriceDetail.Quantity = -9999;
                        promotionalPriceDetail.ProductID = classDetail.ProductID;
                        details.Add(promotionalPriceDetail);
                    }
                }
            }

            lstDetails.Adapter = new PromotionalAvailableDetailsRowAdapter(this, details);
            lstDetails.SetBackgroundColor(Color.White);
            btnContinue.Enabled = true;
        }

        /// <summary>
        /// Same as a tap, but shows the Buy rows, the qualifying goods, on a light green background
        /// to tell them apart from the Get rows.
        /// </summary>
        void lstPromotions_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            long promotionalPriceID = this.promotionList[e.Position].ID;

            List<PromotionalPriceDetail> details = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();

            // See if we need to get list of class codes.
            if (details != null && details.Count > 0)
            {
                // Make sure we display all promotion class code information to the operator.
                if (details[0].PromotionalPriceClassID != null)
                {
                    long promotionalPriceClassID = (long)details[0].PromotionalPriceClassID.Value;
                    List<PromotionalPriceClassDetail> classDetails = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(find => find.PromotionalPriceClassID == promotionalPriceClassID).ToList();

                    foreach (PromotionalPriceClassDetail classDetail in classDetails)
                    {
                        PromotionalPriceDetail promotionalPriceDetail = new PromotionalPriceDetail();
                        promotionalPriceDetail.Quantity = -9999;
                        promotionalPriceDetail.ProductID = classDetail.ProductID;
                        details.Add(promotionalPriceDetail);
                    }
                }
            }

            lstDetails.Adapter = new PromotionalAvailableDetailsRowAdapter(this, details);
            lstDetails.SetBackgroundColor(Color.LightGreen);
            btnContinue.Enabled = true;
        }

        /// <summary>
        /// Back is ignored while any listed promotion requires full redemption, so the operator
        /// must take it with Continue.
        /// </summary>
        public override void OnBackPressed() 
        {
            if((this.promotionList.Count == 0) || (!promotionList.Any(d => d.RequireRedemptionOfFullQuantity)))
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Logs after the base call so the trace marks the real end of the screen.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            this.logging.Debug(LoggingType.Trace, "PromotionalAvailableActivity - Finish", true);
        }
    }

    /// <summary>
    /// Renders one promotion per row with its code, description and qualified quantity; GetItem
    /// returns null and every id is 0, so callers index promotionList by position instead.
    /// </summary>
    public class PromotionalAvailableRowAdapter : BaseAdapter
    {
        Android.App.Activity activity;
        private List<PromotionalPrice> promotionList;

	    public PromotionalAvailableRowAdapter(Android.App.Activity activity, List<PromotionalPrice> promotionList) 
	    {
		    this.activity = activity;
		    this.promotionList = promotionList;
	    }

	    // Count
	    public override int Count 
	    {
		    get { return this.promotionList.Count; }
	    }

        // GetItem
	    public override Java.Lang.Object GetItem(int position)
	    {
		    return null;
	    }
    	
        // GetItemId
	    public override long GetItemId(int position)
	    {
		    return 0;	// just return 0 if you do not have ids
	    }

	    public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
	    {
            // Recycled rows are reused as is, which is safe here because all three fields are
            // overwritten for every position.
            var view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.PromotionalAvailableRow, null);

            view.FindViewById<TextView>(Resource.Id.txtPromotionalRowCode).Text = this.promotionList[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtPromotionalRowDescription).Text = this.promotionList[position].Description;
            
            view.FindViewById<TextView>(Resource.Id.txtPromotionalRowQualifiedQuantity).Text = this.promotionList[position].QualifiedQuantity.ToString();

		    return view;
	    }
    }

    /// <summary>
    /// Renders promotion detail rows of three kinds: product rows with a ProductID, class rows with
    /// a PromotionalPriceClassID, and appended class product rows marked by Quantity -9999.
    /// </summary>
    public class PromotionalAvailableDetailsRowAdapter : BaseAdapter
    {
        Android.App.Activity activity;
        List<PromotionalPriceDetail> detailList;

        public PromotionalAvailableDetailsRowAdapter(Android.App.Activity activity, List<PromotionalPriceDetail> detailList)
        {
            this.activity = activity;
            this.detailList = detailList;
        }

        // Count
        public override int Count
        {
            get { return this.detailList.Count; }
        }

        // GetItem
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        // GetItemId
        public override long GetItemId(int position)
        {
            return 0;   // just return 0 if you do not have ids
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.PromotionalAvailableDetailsRow, null);

            // The code column visibility is set on every row because a recycled row may come from
            // another settings state.
            if (DataAccess.BranchSettings.ShowSecondaryProductCode)
            {
                view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowPrimaryCode).Visibility = Android.Views.ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowSecondaryCode).Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowPrimaryCode).Visibility = Android.Views.ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowSecondaryCode).Visibility = Android.Views.ViewStates.Gone;
            }

            // Stays empty if neither a product nor a class is found, so the row shows no
            // description.
            string description = "";

            if(detailList[position].ProductID != null)
            {
                Product product = DataAccess.Database.Find<Product>(detailList[position].ProductID.Value);

                if(product != null)
                {
                    description = product.Description;
                    if (DataAccess.BranchSettings.ShowSecondaryProductCode)
                    {
                        // Product codes are shown in brackets, while class codes are shown bare.
                        view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowSecondaryCode).Text = "[" + product.DisplayCode + "] ";
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowPrimaryCode).Text = "[" + product.DisplayCode + "] ";
                    }
                }
            }
            else if(detailList[position].PromotionalPriceClassID != null)
            {
                PromotionalPriceClass promotionClass = DataAccess.Database.Find<PromotionalPriceClass>(detailList[position].PromotionalPriceClassID.Value);

                if (promotionClass != null)
                {
                    description = promotionClass.Description;
                    if (DataAccess.BranchSettings.ShowSecondaryProductCode)
                    {
                        view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowSecondaryCode).Text = promotionClass.Code;
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowPrimaryCode).Text = promotionClass.Code;
                    }
                }
            }

            view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailRowDescription).Text = description;
            // -9999 is the marker written by the click handlers for rows appended from a promotion
            // class.
            if(detailList[position].Quantity == -9999)
            {
                // The detail block is hidden on class rows and shown again for other rows, since
                // rows are recycled.
                view.FindViewById<LinearLayout>(Resource.Id.promotionalDetails).Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.promotionalDetails).Visibility = Android.Views.ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtPromotionalDetailsRowQuantityUnitsValue).Text = string.Format(view.Context.GetString(Resource.String.forwardsalesdialog_invoice_forward_grid_col_quantity), detailList[position].Quantity);

                // A zero percentage means the row carries a fixed price; otherwise the percent-off
                // text is shown instead of a price.
                if (detailList[position].DiscountedPercentage == 0)
                {
                    view.FindViewById<TextView>(Resource.Id.txtPromotionalRowDetailsPrice).Text = detailList[position].Price.ToPriceString();
                }
                else
                {
                    view.FindViewById<TextView>(Resource.Id.txtPromotionalRowDetailsPrice).Text = string.Format(view.Context.GetString(Resource.String.promotionalPrintOutPercentOff), detailList[position].DiscountedPercentage);
                }
            }

            

            return view;
        }
    }
}
