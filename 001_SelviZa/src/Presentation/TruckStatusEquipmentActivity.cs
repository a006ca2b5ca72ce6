/*
 * Lists the truck's equipment loads in one of two modes chosen by the CleanEquipment extra:
 * Support status when it is true or missing, Removal status otherwise. The toggle button
 * relaunches this same activity with the flag inverted and finishes the current instance, so
 * switching modes does not stack screens. Once attached to the window, removal mode retitles the
 * window and relabels the button.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/TruckStatusEquipmentActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.TruckStatusEquipmentActivity)]
    public class TruckStatusEquipmentActivity : MangoMobileActivity
    {
        private bool cleanEquipment = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.TruckStatusEquipment);
            // A missing extra defaults to true, the support list.
            this.cleanEquipment = this.Intent.GetBooleanExtra("CleanEquipment", true);

            FindViewById<Button>(Resource.Id.btnToggle).Click += this.btnToggle_Click;

            List<EquipmentLoad> equipmentList;

            if (this.cleanEquipment)
                equipmentList = DataAccess.Database.Table<EquipmentLoad>().Where(data => data.Status == Data.Enum.EquipmentLoadStatus.Support).ToList();
            else
                equipmentList = DataAccess.Database.Table<EquipmentLoad>().Where(data => data.Status == Data.Enum.EquipmentLoadStatus.Removal).ToList();

            FindViewById<ListView>(Resource.Id.listEquipment).Adapter = new TruckStatusEquipmentAdapter(this, equipmentList);
        }

        private void btnToggle_Click(object sender, EventArgs e)
        {
            // Disabling the button first keeps a second tap from launching another copy before
            // this one finishes.
            FindViewById<Button>(Resource.Id.btnToggle).Enabled = false;
            var cleanEquipmentIntent = new Intent(this, typeof(TruckStatusEquipmentActivity));
            cleanEquipmentIntent.PutExtra("CleanEquipment", !this.cleanEquipment);
            this.StartActivity(cleanEquipmentIntent);
            this.Finish();
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // Support mode keeps the activity label and the layout's button text; only removal
            // mode overrides them.
            if (!this.cleanEquipment)
            {
                this.Window.SetTitle(this.GetString(Resource.String.TruckStatusActivityForEquipmentLoad));
                (FindViewById<Button>(Resource.Id.btnToggle)).Text = this.GetString(Resource.String.TruckStatusActivityToEquipmentClean);
            }
        }
    }
}
