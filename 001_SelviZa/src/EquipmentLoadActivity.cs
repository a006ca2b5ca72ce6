/*
 * Records equipment the driver puts on the truck. The list and keypad screens return either an
 * EquipmentID or a SerialNumber, and OnActivityResult resolves that to an Equipment row. Unknown
 * or already loaded equipment is rejected with a dialog; anything else becomes a new EquipmentLoad
 * flagged as the driver's. The view screen gets the truck load type passed on, and its result only
 * triggers a recount. The on-truck label is refreshed after every returned screen, so removals
 * made on the view screen show at once.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa
{
    /// <summary>
    /// The driver's equipment load: equipment put on the truck is picked from the warehouse list
    /// (EquipmentLoadListActivity) or by serial number (EquipmentLoadKeypadActivity) and kept as a
    /// new EquipmentLoad the driver confirmed; EquipmentLoadViewActivity shows and removes them.
    /// </summary>
    [Activity(Label = "@string/EquipmentLoadActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.EquipmentLoadActivity)]
    public class EquipmentLoadActivity : SelviZaActivity
    {
        /// <summary>
        /// Read from the "TruckLoadType" extra, 0 when absent, and used only to pass on to the view
        /// screen.
        /// </summary>
        private TruckLoadType truckLoadType;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            truckLoadType = (TruckLoadType)Intent.GetIntExtra("TruckLoadType", 0);
            SetContentView(Resource.Layout.EquipmentLoad);
            // Each button's view ID doubles as its request code, so OnActivityResult can tell
            // which screen returned.
            FindViewById<ImageButton>(Resource.Id.btnList).Click += (s, e) => StartActivityForResult(typeof(EquipmentLoadListActivity), Resource.Id.btnList);
            FindViewById<ImageButton>(Resource.Id.btnKeypad).Click += (s, e) => StartActivityForResult(typeof(EquipmentLoadKeypadActivity), Resource.Id.btnKeypad);
            FindViewById<ImageButton>(Resource.Id.btnView).Click += (s, e) =>
            {
                var intent = new Intent(this, typeof(EquipmentLoadViewActivity));
                intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
                StartActivityForResult(intent, Resource.Id.btnView);
            };
            ShowCount();
        }

        private void ShowCount()
        {
            // Counts only rows with Driver set, so loads recorded any other way are not included
            // in the on-truck number.
            FindViewById<TextView>(Resource.Id.lblOnTruck).Text = DataAccess.Database.Table<EquipmentLoad>().Where(d => d.Driver).Count().ToString();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The view screen returns no equipment, so only list and keypad results are processed;
            // cancelled or data-less results just fall through to the recount.
            if (resultCode == Result.Ok && data != null && requestCode != Resource.Id.btnView)
            {
                string serialNumber = data.GetStringExtra("SerialNumber") ?? "";
                long equipmentID = data.GetLongExtra("EquipmentID", 0);
                // A nonzero EquipmentID from the list wins; otherwise the first equipment with the
                // typed serial is used, e.g. keypad "A123" with no ID looks up serial "A123".
                var equipment = equipmentID != 0 ? DataAccess.Database.Find<Equipment>(equipmentID)
                    : DataAccess.Database.Table<Equipment>().Where(d => d.SerialNumber == serialNumber).FirstOrDefault();
                // The not-found message shows the returned serial, which is blank when an ID came
                // back but no row matched it.
                if (equipment == null)
                    Alert(string.Format(GetString(Resource.String.EquipmentNotFound), serialNumber));
                else if (DataAccess.Database.Table<EquipmentLoad>().Any(d => d.EquipmentID == equipment.ID))
                    Alert(string.Format(GetString(Resource.String.SerailNumberAlreadyOnTruck), equipment.SerialNumber));
                else
                {
                    // The type description is left empty when the equipment has no type ID or the
                    // type row is missing.
                    var type = equipment.EquipmentTypeID.HasValue ? DataAccess.Database.Find<EquipmentType>(equipment.EquipmentTypeID.Value) : null;
                    DataAccess.Database.Insert(new EquipmentLoad
                    {
                        EquipmentID = equipment.ID,
                        SerialNumber = equipment.SerialNumber,
                        EquipmentTypeID = equipment.EquipmentTypeID,
                        EquipmentTypeDescription = type?.Description ?? "",
                        Status = EquipmentLoadStatus.New,
                        Driver = true
                    });
                }
            }
            // Runs for every returned screen, including cancellations, so the count also reflects
            // removals made on the view screen.
            ShowCount();
        }

        private void Alert(string message)
        {
            new AlertDialog.Builder(this).SetMessage(message).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
        }
    }
}
