using System;
using System.IO;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json.Linq;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// A live order that RMLive is waiting on: shows the order file named by "FileNameBase" (its
    /// stem in the order folder) with the products RMLive read from it, and hands the driver's
    /// accept or reject to RMLive.RMLiveOrderResponse. Back does not answer.
    /// </summary>
    [Activity(Label = "@string/RMLiveOrderActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.NewOrderRequest)]
    public class RMLiveOrderActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.RMLiveOrder);

            FindViewById<TextView>(Resource.Id.txtOrderInformation).Text = OrderText(Path.Combine(DataAccess.OrderPath, Intent.GetStringExtra("FileNameBase") + ".ord"));

            FindViewById<Button>(Resource.Id.btnAccept).Click += (sender, e) => Respond(true);
            FindViewById<Button>(Resource.Id.btnReject).Click += (sender, e) => new AlertDialog.Builder(this).SetMessage(Resource.String.RejectLiveOrderPrompt)
                .SetPositiveButton(Resource.String.Yes, delegate { Respond(false); }).SetNegativeButton(Resource.String.No, delegate { }).Create().Show();
        }

        /// <summary>
        /// The customer, order number and message of the order file (the route's own JSON, or the
        /// Unicode RMA one, as RMLive reads them), then a line a product.
        /// </summary>
        private string OrderText(string orderFile)
        {
            var text = new StringBuilder();
            try
            {
                JObject o = JObject.Parse(DataAccess.TodaysRouteSettings.IsMango ? File.ReadAllText(orderFile) : File.ReadAllText(orderFile, Encoding.Unicode));
                foreach (string line in new[] { (string)o["CustomerName"], (string)(o["CustomerAddress1"] ?? o["Address1"]), (string)(o["CustomerAddress2"] ?? o["Address2"]),
                    (string)(o["CustomerCityStateZIP"] ?? o["CityStateZip"]), GetString(Resource.String.Order) + " " + (string)o["DeliveryOrderNumber"], (string)o["Message"] })
                {
                    if (!string.IsNullOrWhiteSpace(line))
                        text.AppendLine(line);
                }
            }
            catch (Exception ex)
            {
                text.AppendLine(ex.Message);
            }

            foreach (DeliveryOrderDetail detail in RMLive.DeliveryOrderDetails ?? Enumerable.Empty<DeliveryOrderDetail>())
            {
                Product product = DataAccess.Database.Find<Product>(detail.ProductID);
                text.AppendLine((product == null ? detail.ProductID.ToString() : product.Code + " " + product.Description) + ": " + detail.Quantity);
            }

            return text.ToString();
        }

        private void Respond(bool accept)
        {
            RMLive.RMLiveOrderResponse(accept, "");
            Finish();
        }

        public override void OnBackPressed()
        {
        }
    }
}
