namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using SelviZa.Data.Enum;
    using System.Linq;

    using SelviZa.Common.BusinessLayer.Interface;

    using SelviZa.Presentation;

    using SelviZa.Common.DataLayer.Data;

    [Activity(
        Label = "@string/DepositTypeDisplayActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(
        TitleResourceId = Resource.String.DepositTypeDisplayActivity)]
    public class DepositTypeDisplayActivity : MangoMobileActivity
    {
        /// <summary>
        /// Lists the current stop's deposit items and returns the tapped row's index to the caller.
        /// </summary>
        private ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Called when the activity is starting.
        /// </summary>
        /// <param name="savedInstanceState">Bundle passed if given by the system.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "DepositTypeDisplayActivity - OnCreate - Begin", true);

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DepositTypeDisplayActivity); // Set our view from the "Activity" layout resource.

            var lvDepositTypes = FindViewById<ListView>(Resource.Id.lstDepositTypes);
            lvDepositTypes.Adapter = new DespositTypeDisplayAdapter(this);
            lvDepositTypes.ItemClick += this.DepositTypeDisplayActivity_ItemClick;

            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "DepositTypeDisplayActivity - OnCreate - End", true);
        }

        /// <summary>
        /// Called when the activity is going to be finished.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "DepositTypeDisplayActivity - Finish", true);
        }

        /// <summary>
        /// Event called when a member on the list of deposit types is selected.
        /// </summary>
        /// <param name="sender">Reference to the object that triggered the event.</param>
        /// <param name="e">EventArgs for this event.</param>
        private void DepositTypeDisplayActivity_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The adapter reads the same current-stop list, so the position is checked against
            // that list; a tap out of range leaves the screen open.
            if ((e.Position >= 0) && (e.Position < QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems.Count))
            {
                Intent intent = new Intent();
                // The caller gets back a position in DepositListItems, not a deposit type ID, so
                // that list must not be reordered before the result is read.
                intent.PutExtra("DepositIndex", e.Position);

                this.SetResult(Result.Ok, intent);
                this.Finish();
            }
        }
    }
}
