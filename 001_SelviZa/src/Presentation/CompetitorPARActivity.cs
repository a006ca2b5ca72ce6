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
    /// The stop's PAR counts: its PAR products (those on file for the stop and those counted on
    /// this invoice), each opening the PAR entry for its new and remaining counts; a product typed
    /// by code adds one. The counts are saved with the invoice.
    /// </summary>
    [Activity(Label = "@string/CompetitorPARActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.CompetitorPARActivity)]
    public class CompetitorPARActivity : SelviZaActivity
    {
        ListView lstCompetitorPAR;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CompetitorPARList);

            var stop = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop;
            // The stop's PAR rows on file join the invoice's, so their counts are edited and saved
            // in place.
            foreach (var par in Database.Table<PAR>().Where(d => d.CustomerStopID == stop.CustomerStop.ID).ToList())
                if (!stop.PARItems.Any(d => d.ProductID == par.ProductID))
                    stop.PARItems.Add(par);

            lstCompetitorPAR = FindViewById<ListView>(Resource.Id.lstCompetitorPAR);
            lstCompetitorPAR.ItemClick += (sender, e) => Edit(stop.PARItems[e.Position].ProductID ?? 0);
            FindViewById<EditText>(Resource.Id.txtProductCode).EditorAction += (sender, e) =>
            {
                var code = ((EditText)sender).Text.Trim();
                var product = Product.Get(code);
                if (product == null)
                    Toast.MakeText(this, Resource.String.PleaseEnterAValidProductCode, ToastLength.Long).Show();
                else
                    Edit(product.ID);
            };
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            lstCompetitorPAR.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PARItems.Select(d =>
            {
                var product = d.ProductID.HasValue ? Database.Find<Product>(d.ProductID.Value) : null;
                return (product != null ? product.Code + " " + product.Description : d.ProductCode) + "  " + d.PrintString(false);
            }).ToList());
        }

        void Edit(long productId)
        {
            var intent = new Intent(this, typeof(PARInputActivity));
            intent.PutExtra("ProductID", productId);
            StartActivity(intent);
        }
    }
}
