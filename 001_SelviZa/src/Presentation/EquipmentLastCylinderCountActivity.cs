/*
 * Keeps only the current stop's customer equipment whose type is a cage, and lists each item with
 * its serial number, type description and count. A row's count is the count already recorded on
 * the stop, else the equipment's stored count, else 0. Tapping a row unlocks the count box with
 * that count selected. Confirming the box records the typed count on the stop and redraws the
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The cylinders counted in each cage at a stop that has cages and meters: pick a cage, type
    /// its count; each count goes on the stop as a cylinder count of that equipment.
    /// </summary>
    [Activity(Label = "@string/EquipmentLastCylinderCountActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.EquipmentLastCylinderCountActivity)]
    public class EquipmentLastCylinderCountActivity : SelviZaActivity
    {
        List<CustomerEquipmentListItem> cages;
        ListView lstCustomerEquipment;
        EditText txtLastCount;
        int position = -1;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EquipmentLastCylinderCount);

            // IDs of all cage types; equipment with no type is left out below.
            var cageTypes = Database.Table<EquipmentType>().Where(d => d.Cage).ToList().Select(d => d.ID).ToList();
            cages = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.Where(d => d.EquipmentTypeID.HasValue && cageTypes.Contains(d.EquipmentTypeID.Value)).ToList();
            lstCustomerEquipment = FindViewById<ListView>(Resource.Id.lstCustomerEquipment);
            lstCustomerEquipment.ChoiceMode = ChoiceMode.Single;
            lstCustomerEquipment.ItemClick += (sender, e) =>
            {
                position = e.Position;
                txtLastCount.Enabled = true;
                // SelectAll lets the typed value replace the shown count.
                txtLastCount.Text = Count(cages[position]).ToString();
                txtLastCount.SelectAll();
            };
            FindViewById<TextView>(Resource.Id.lblLastCount).Text = GetString(Resource.String.EnterNumberOfCylinders);
            txtLastCount = FindViewById<EditText>(Resource.Id.txtLastCount);
            txtLastCount.Enabled = false;
            new SelviZa.BusinessLayer.SetInputFilter().Numeric(txtLastCount, 4, 0, false);
            txtLastCount.EditorAction += (sender, e) =>
            {
                int count;
                // Nothing is recorded until a cage is picked and the text parses as a whole
                // number.
                if (position < 0 || !int.TryParse(txtLastCount.Text, out count))
                    return;
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.AddCylinderCount(cages[position].EquipmentID, count);
                Show();
            };
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => { SetResult(Result.Ok); Finish(); };
            Show();
        }

        static int Count(CustomerEquipmentListItem cage)
        {
            var counted = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CylinderCount.FirstOrDefault(d => d.EquipmentId == cage.EquipmentID);
            // A count recorded on the stop wins over the saved one: saved 12 and counted 15 shows
            // 15, and with neither it shows 0.
            return counted != null ? counted.CylinderCount : cage.CylinderCount ?? 0;
        }

        void Show()
        {
            lstCustomerEquipment.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, cages.Select(d =>
                string.Format(GetString(Resource.String.CylinderCountRow), Database.Find<Equipment>(d.EquipmentID)?.SerialNumber, EquipmentType.GetDescription(d.EquipmentTypeID), Count(d))).ToList());
            // Checks the selected row again, since the new adapter starts with nothing checked.
            if (position >= 0)
                lstCustomerEquipment.SetItemChecked(position, true);
        }
    }
}
