/*
 * Lists skip-type products by description for the user to pick, narrowed to end-of-day reasons
 * when EndOfDay is true. The tapped product's ID is returned with an Ok result.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The user picks a skip reason: a skip product, only those for the end of the day when the
    /// caller passes "EndOfDay". The chosen product's ID comes back as "ProductID".
    /// </summary>
    [Activity(Label = "@string/ChooseSkipReasonActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.ChooseSkipReasonActivity)]
    public class ChooseSkipReasonActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ChooseSkipReason);
            bool endOfDay = Intent.GetBooleanExtra("EndOfDay", false);
            // The type filter runs in the database; the end-of-day flag is checked in memory after
            // ToList, keeping the description order.
            List<Product> reasons = DataAccess.Database.Table<Product>().Where(d => d.Type == ProductType.Skip).OrderBy(d => d.Description).ToList()
                .Where(d => !endOfDay || d.EndOfDaySkipReason).ToList();
            var lstSkipReasons = FindViewById<ListView>(Resource.Id.lstSkipReasons);
            lstSkipReasons.Adapter = new TextListAdapter<Product>(this, reasons, d => d.Description);
            lstSkipReasons.ItemClick += (s, e) =>
            {
                var data = new Intent();
                // e.Position indexes reasons directly, since the adapter is built from the same
                // list.
                data.PutExtra("ProductID", reasons[e.Position].ID);
                SetResult(Result.Ok, data);
                Finish();
            };
            // With no reasons, only a toast appears; the screen stays open and no result is set.
            if (reasons.Count == 0)
                Toast.MakeText(this, Resource.String.NoSkipReasonsDefined, ToastLength.Long).Show();
        }
    }
}
