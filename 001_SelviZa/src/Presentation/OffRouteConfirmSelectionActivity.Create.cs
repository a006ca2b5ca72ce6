using System.Linq;
using Android.OS;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The confirmation's screen: the customer stops of the "SelectedCustomerStopIds" extra (from
    /// the build screen or the mapping add-on), all checked, and the truck position
    /// ("TruckLatitude", "TruckLongitude"; 0,0 is none). The mapping add-on reads the list through
    /// MappingProvider.
    /// </summary>
    public partial class OffRouteConfirmSelectionActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.OffRouteConfirmSelection);

            double latitude = Intent.GetDoubleExtra("TruckLatitude", 0), longitude = Intent.GetDoubleExtra("TruckLongitude", 0);
            if (latitude != 0 || longitude != 0)
            {
                truckLatitude = latitude;
                truckLongitude = longitude;
            }
            availableInvoices = Invoice.AvailableInvoices;
            OffRouteList = (Intent.GetLongArrayExtra("SelectedCustomerStopIds") ?? new long[0])
                .Select(id => DataAccess.Database.Find<CustomerStop>(id)).Where(d => d != null)
                .Select(d => new OffRouteCustomerStopRowData { CustomerStopID = d.ID, Name = d.Name, Address = d.Address1, City = d.City, Checked = true }).ToList();

            lstCustomer = FindViewById<ListView>(Resource.Id.lstCustomer);
            lstCustomer.Adapter = offRouteAdapter = new OffRouteCustomerSelectAdapter(this, OffRouteList);
            (btnSave = FindViewById<ImageButton>(Resource.Id.btnSave)).Click += btnSave_Click;
            (btnMap = FindViewById<ImageButton>(Resource.Id.btnMap)).Click += btnMap_Click;
        }
    }
}
