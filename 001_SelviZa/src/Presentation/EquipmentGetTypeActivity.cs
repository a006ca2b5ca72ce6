/*
 * Lists every equipment type sorted by code, under a heading with the serial number passed in, or
 * a generic prompt when there is none. Tapping a row returns Ok with that type's ID and closes the
 * screen. Leaving any other way returns no type.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The equipment type of a manual lease, for the serial number in the "SerialNumber" extra:
    /// tapping a type returns its ID as "EquipmentTypeID".
    /// </summary>
    [Activity(Label = "@string/EquipmentGetTypeActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.EquipmentGetTypeActivity)]
    public class EquipmentGetTypeActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EquipmentGetType);

            // A missing extra becomes an empty string, which picks the generic heading.
            string serialNumber = Intent.GetStringExtra("SerialNumber") ?? "";
            FindViewById<TextView>(Resource.Id.lblSerialNumber).Text = serialNumber.Length > 0 ? string.Format(GetString(Resource.String.SerialNumberWithValues), serialNumber) : GetString(Resource.String.DefineEquipmentType);
            // The whole table is loaded, then sorted in memory; the rows follow this list's order,
            // so a tapped position picks its type.
            List<EquipmentType> types = Database.Table<EquipmentType>().ToList().OrderBy(d => d.Code).ToList();
            var lstEquipmentType = FindViewById<ListView>(Resource.Id.lstEquipmentType);
            lstEquipmentType.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, types.Select(d => d.Code + " - " + d.Description).ToList());
            lstEquipmentType.ItemClick += (sender, e) =>
            {
                var result = new Intent();
                result.PutExtra("EquipmentTypeID", types[e.Position].ID);
                SetResult(Result.Ok, result);
                Finish();
            };
        }
    }
}
