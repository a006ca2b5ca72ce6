/*
 * Shows a product's description and its price levels as a single-choice list, then returns the
 * chosen price as a formatted string. The product is looked up by the "ProductID" intent extra and
 * handed to PriceLevelAdapter. PriceLevelAdapter currently builds one level, the retail price. A
 * tap stores the price and enables Continue, which returns it in the "Input" extra with Result.Ok.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/ChoosePriceLevelActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivityAttribute(TitleResourceId = Resource.String.Title_ChoosePriceLevel)]
    public class ChoosePriceLevelActivity : SelviZaActivity
    {
        private PriceLevelAdapter priceLevelAdapter;
        /// <summary>
        /// Holds the last tapped price. Continue stays disabled until a tap sets it.
        /// </summary>
        private decimal price;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.chooseprice);
            try
            {
                // A missing extra looks up ID 0. Any failure in the lookup or in reading the
                // description is logged, and both controls are disabled.
                Product product = Database.Find<Product>(Intent.GetLongExtra("ProductID", 0));
                FindViewById<TextView>(Resource.Id.label).Text = product.Description;

                priceLevelAdapter = new PriceLevelAdapter(this, product);

                ListView lstPriceLevels = FindViewById<ListView>(Resource.Id.lstPriceLevels);
                lstPriceLevels.Adapter = priceLevelAdapter;
                lstPriceLevels.FastScrollEnabled = true;
                lstPriceLevels.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(lstPriceLevels_ItemClick);
                lstPriceLevels.ChoiceMode = ChoiceMode.Single;
                lstPriceLevels.SetSelector(Resource.Color.lightgray);

                ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
                btnContinue.Enabled = false;
                btnContinue.Click += new EventHandler(btnContinue_Click);
            }
            catch (Exception ex)
            {
                // After logging, the toast shows the formatted error message and stack trace in
                // the screen centre, and the user can only leave with Back.
                Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.File, "Error displaying price levels!", ex, true);

                FindViewById<ImageButton>(Resource.Id.btnContinue).Enabled = false;
                FindViewById<ListView>(Resource.Id.lstPriceLevels).Enabled = false;

                Toast t = Toast.MakeText(this, string.Format(GetString(Resource.String.exception_PriceLevels), ex.Message, ex.StackTrace), ToastLength.Long);
                t.SetGravity(GravityFlags.Center, 0, 0);
                t.Show();
            }
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
        }

        private void lstPriceLevels_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (e.Position >= 0)
            {
                FindViewById<ImageButton>(Resource.Id.btnContinue).Enabled = true;
                // The adapter indexer returns the price itself, not a row id.
                price = priceLevelAdapter[e.Position];
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent();
            // The price goes back as text via ToPriceString(false) under the "Input" key, not as a
            // decimal.
            intent.PutExtra("Input", price.ToPriceString(false));
            SetResult(Result.Ok, intent);

            Finish();
        }
    }

    /// <summary>
    /// Adapter whose items are decimal prices. Item ids are simply list positions.
    /// </summary>
    public class PriceLevelAdapter : BaseAdapter<decimal>
    {
        List<decimal> prices;
        Activity activity;

        public PriceLevelAdapter(Activity activity, Product product)
        {
            this.activity = activity;
            // Only the product's retail price is added, so the list always has exactly one row, at
            // position 0.
            this.prices = new List<decimal>();
            this.prices.Add(product.RetailPrice);
        }

        public override decimal this[int position]
        {
            get { return prices[position]; }
        }

        public override int Count
        {
            get { return prices.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            try
            {
                if (view == null)
                {
                    view = activity.LayoutInflater.Inflate(Resource.Layout.priceselectionrow, parent, false);
                }
                // Position 0 is labelled with the "Default" string resource, and any later
                // position with its number. For example, position 2 would fill the format with
                // "2".
                view.FindViewById<TextView>(Resource.Id.label).Text = string.Format(view.Context.GetString(Resource.String.ChoosePriceLevel_Label), position == 0 ? view.Context.GetString(Resource.String.Default) : position.ToString());
                view.FindViewById<TextView>(Resource.Id.price).Text = prices[position].ToPriceString(false);
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so a row that fails to render stops the list instead of being
                // left blank.
                Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.Default, "Error loading price levels!", ex, true);
                throw;
            }

            return view;
        }
    }
}
