/*
 * Lets the user choose a delivery order reduction code in two steps: tapping a row only marks it,
 * and the OK button returns it. OnCreate loads all DeliveryOrderReductionCode rows ordered by Code
 * and shows their descriptions in a single-choice list through OrderReductionCodesDisplayAdapter.
 * The item-click handler stores the tapped position in currentPosition. The OK handler reads that
 * position, puts the matching Code into the result intent as "ReturnCode" with result Ok, and
 * finishes. Back is swallowed, so the screen only closes through OK.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Widget;

    using SelviZa.Data.Enum;
    using System.Collections.Generic;
    using System.Linq;

    using SelviZa.Common.BusinessLayer.Interface;

    using SelviZa.Presentation;

    using SelviZa.Common.DataLayer.Data;
    using static SelviZa.Common.DataLayer.Utility.DataAccess;

    [Activity(
        Label = "@string/ChooseOrderReductionCodeActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(
        TitleResourceId = Resource.String.ChooseOrderReductionCodeActivity)]
    public class ChooseOrderReductionCodeActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();

        private List<DeliveryOrderReductionCode> codes;
        /// <summary>
        /// -1 means nothing has been chosen yet. OK does nothing until a valid row has been tapped.
        /// </summary>
        private int currentPosition = -1;

        /// <summary>
        /// Called when the activity is starting.
        /// </summary>
        /// <param name="savedInstanceState">Bundle passed if given by the system.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "ChooseOrderReductionCodeActivity  - OnCreate - Begin", true);

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ChooseOrderReductionCodeActivity); // Set our view from the "Activity" layout resource.

            // This same list instance goes to the adapter, so a row position indexes straight into
            // it.
            this.codes = Database.Table<DeliveryOrderReductionCode>().OrderBy(d => d.Code).ToList();

            var lvReductionCodes = FindViewById<ListView>(Resource.Id.lstReductionCodes);
            lvReductionCodes.Adapter = new OrderReductionCodesDisplayAdapter(this, this.codes);
            lvReductionCodes.ItemClick += this.ChooseOrderReductionCodeActivity_ItemClick;
            lvReductionCodes.FastScrollEnabled = true;
            // Single choice mode and the selector keep the tapped row marked while the user moves
            // on to OK.
            lvReductionCodes.ChoiceMode = ChoiceMode.Single;
            lvReductionCodes.SetSelector(Resource.Drawable.DarkOrange);

            // Set up the ok button.
            var btnOk = FindViewById<ImageButton>(Resource.Id.btnOk);
            btnOk.Click += new System.EventHandler(this.ChooseOrderReductionCodeActivity_Click);

            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "ChooseOrderReductionCodeActivity - OnCreate - End", true);
        }

        public override void OnBackPressed()
        {
            // Eaten to prevent btn back being pressed
        }

        private void ChooseOrderReductionCodeActivity_Click(object sender, System.EventArgs e)
        {
            // With no row chosen, the tap is ignored and the screen stays open.
            if (this.currentPosition > -1)
            {
                Intent intent = new Intent();
                intent.PutExtra("ReturnCode", this.codes[this.currentPosition].Code);

                this.SetResult(Result.Ok, intent);
                this.Finish();
            }
        }

        private void ChooseOrderReductionCodeActivity_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // An out-of-range position leaves any earlier choice in place.
            if ((e.Position >= 0) && (e.Position < this.codes.Count))
            {
                this.currentPosition = e.Position;
            }
        }
    }
}
