using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Shows the lease agreement (the handheld class's lease message filled in for the customer)
    /// of the equipment in the "EquipmentID" extra, or of a manual lease ("ManualSerialNumber",
    /// "ManualEquipmentTypeID") when that is 0, at the "RentRate" extra. Agreeing returns
    /// "EquipmentID", "SerialNumber", "EquipmentTypeID" (as text) and "RentRate" for the signature.
    /// </summary>
    [Activity(Label = "@string/LeaseAgreementActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.LeaseAgreementActivity)]
    public class LeaseAgreementActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LeaseAgreement);

            long equipmentId = Intent.GetLongExtra("EquipmentID", 0);
            string serialNumber = Intent.GetStringExtra("ManualSerialNumber") ?? "";
            long typeId = Intent.GetLongExtra("ManualEquipmentTypeID", 0);
            double rentRate = Intent.GetDoubleExtra("RentRate", 0);
            FindViewById<TextView>(Resource.Id.txtAgreement).Text = Agreement(equipmentId, (decimal)rentRate, serialNumber, typeId);

            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) =>
            {
                var result = new Intent();
                result.PutExtra("EquipmentID", equipmentId);
                result.PutExtra("SerialNumber", serialNumber);
                result.PutExtra("EquipmentTypeID", typeId.ToString());
                result.PutExtra("RentRate", rentRate);
                SetResult(Result.Ok, result);
                Finish();
            };
        }

        /// <summary>The agreement text for the current stop's customer.</summary>
        internal static string Agreement(long equipmentId, decimal rentRate, string serialNumber, long typeId)
        {
            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            return new TransactionLeaseAgreement().CompileLeaseAgreement(HandheldClassSettings.LeaseMessage, equipmentId, rentRate,
                invoice.Customer, invoice.CurrentStop.CustomerStop, HandheldClassSettings, serialNumber, typeId);
        }
    }
}
