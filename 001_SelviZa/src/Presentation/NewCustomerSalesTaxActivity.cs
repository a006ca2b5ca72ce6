using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The sales tax code of a new customer. With the new-customer wizard this is its last step
    /// and goes on to the sale; without it, the name is asked next. Either way the code goes on
    /// as the "SalesTaxCodeID" extra, and an Ok result from further on closes this screen too.
    /// </summary>
    [Activity(Label = "@string/NewCustomerSalesTaxActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.NewCustomerSalesTaxActivity)]
    public class NewCustomerSalesTaxActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NewCustomerSalesTax);

            List<SalesTaxCode> codes = Database.Table<SalesTaxCode>().ToList().OrderBy(d => d.Code).ToList();
            var lstSalesTax = FindViewById<ListView>(Resource.Id.lstSalesTax);
            lstSalesTax.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, codes.Select(d => d.Code + " - " + d.Description).ToList());
            lstSalesTax.ItemClick += (sender, e) =>
            {
                QuickEntryNewCustomer.NewCustomer.SalesTaxCode = codes[e.Position].Code;
                Intent intent;
                if (HandheldClassSettings.UseNewCustomerWizard)
                {
                    intent = new Intent(this, typeof(QuickEntryActivity));
                    intent.PutExtra("CustomerStopID", (long)HandheldClassSettings.NewCustomerStopID);
                }
                else
                {
                    intent = new Intent(this, typeof(NewCustomerStringActivity));
                    intent.PutExtra("CustomerWizardScreen", 0);
                }
                intent.PutExtra("SalesTaxCodeID", codes[e.Position].ID);
                StartActivityForResult(intent, Resource.Id.lstSalesTax);
            };
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
            {
                SetResult(Result.Ok);
                Finish();
            }
        }
    }
}
