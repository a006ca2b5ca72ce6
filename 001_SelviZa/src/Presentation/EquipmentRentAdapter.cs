/*
 * Renders one row per rental equipment item: serial number, type and size, install and last-rented
 * dates, and up to six rent lines. The constructor replaces a null list with an empty one, so
 * Count is zero instead of failing. GetView fills a recycled or newly inflated row. For each of
 * the three rent periods, it then decides whether the main line and its prorated "_2" line are
 * shown, which label each carries and which price. Labels and prices depend on branch settings,
 * the customer's rent calendar and the current stop's RemoveRents flag, all read from shared state
 * on every call.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Views;
    using Android.Widget;
    using commonUtilites = Common.Utilities;
    using dataClasses = Common.DataLayer.Data;
    using System.Collections.Generic;

using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;

    using System;
    using System.Text;

    /// <summary>
    /// Represents an adapter to display rent equipment.
    /// </summary>
    public class EquipmentRentAdapter : BaseAdapter<Common.DataLayer.Data.Equipment>
    {
        Activity activity;
        List<Common.DataLayer.Data.Equipment> rentEquipment;

        public EquipmentRentAdapter(Activity activity, List<Common.DataLayer.Data.Equipment> rentEquipment)
        {
            this.activity = activity;
            this.rentEquipment = rentEquipment;

            if (this.rentEquipment == null)
            {
                this.rentEquipment = new List<Common.DataLayer.Data.Equipment>();
            }
        }

        public override Common.DataLayer.Data.Equipment this[int position]
        {
            get { return this.rentEquipment[position]; }
        }

        public override int Count
        {
            get { return this.rentEquipment.Count; }
        }

        public override long GetItemId(int position)
        {
            return this.rentEquipment[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            // Recycled rows keep the visibility of their previous item. That is why every rent
            // section below is explicitly set to either Visible or Gone.
            if (view == null)
            {
                view = this.activity.LayoutInflater.Inflate(Resource.Layout.EquipmentRentRow, parent, false);
            }

            var equipment = this.rentEquipment[position];

            // Get the Type description.
            var type = Common.DataLayer.Data.EquipmentType.GetDescription(equipment.EquipmentTypeID);
            
            // Get the Size description.
            var size = Common.DataLayer.Data.EquipmentStyle.GetDescription(equipment.EquipmentStyleID);

            // Setup up the controls within the row.
            view.FindViewById<TextView>(Resource.Id.txtSerialNumber).Text = equipment.SerialNumber;
            // The two descriptions are joined with " / " only when both are non-empty. Type "A"
            // and size "B" give "A / B", type "A" with an empty size gives "A", and both empty
            // give an empty string. Length is read directly, so both lookups must return non-null
            // strings.
            view.FindViewById<TextView>(Resource.Id.txtEquipmentInfo).Text =
                (type.Length > 0 ? type : string.Empty)
                + ((type.Length > 0) && (size.Length > 0) ? " / " : string.Empty)
                + (size.Length > 0 ? size : string.Empty);
            // The resource string is a format pattern. It is filled with the short install date,
            // or with the Unknown string when InstallDate has no value.
            view.FindViewById<TextView>(Resource.Id.txtInstallationInformation).Text = string.Format(view.Context.GetString(Resource.String.Insstalled), equipment.InstallDate.HasValue ? equipment.InstallDate.Value.ToShortDateString() : view.Context.GetString(Resource.String.Unknown));
            // The same pattern is used for the last rent date, which is taken from RentLastDate1
            // only.
            view.FindViewById<TextView>(Resource.Id.txtLastRented).Text = string.Format(view.Context.GetString(Resource.String.RentedLast), equipment.RentLastDate1.HasValue ? equipment.RentLastDate1.Value.ToShortDateString() : view.Context.GetString(Resource.String.Unknown));

            // One money format pattern is shared by all six price fields below.
            var moneyString = view.Context.GetString(Resource.String.money1);

            // Rent Line 1.
            if (equipment.RentBill1 && ((equipment.InvoiceDetail1 != null) && (equipment.InvoiceDetail1.Product != null)))
            {
                // The period description is built from RentPeriodCode1 and the customer's rent
                // calendar, and is used only for the label.
                string periodDescription = Common.DataLayer.Data.EquipmentRentCycle.GetPeriodDescription(equipment.RentPeriodCode1, QuickEntryInvoice.Instance.Customer.RentCalendar);

                // The section is shown only when RentBill1 is set and both InvoiceDetail1 and its
                // Product exist, because the label and price read from them.
                view.FindViewById<LinearLayout>(Resource.Id.linearRent1).Visibility = Android.Views.ViewStates.Visible;
                // The period description is used unless UseProductDescriptionForRent is on or the
                // description is empty; in either case the product description is shown. For
                // example, with the setting off and "Monthly" returned, the row shows "Monthly".
                view.FindViewById<TextView>(Resource.Id.txtRentCycle1).Text = !BranchSettings.UseProductDescriptionForRent && (periodDescription.Length > 0) ? periodDescription : equipment.InvoiceDetail1.Product.Description;  // Rent period description;
                // When the current stop has RemoveRents set, the price shows as zero; otherwise
                // the invoice detail price is used. The amount goes through ToTotalString before
                // being placed into the money pattern.
                view.FindViewById<TextView>(Resource.Id.txtRentPrice1).Text = string.Format(moneyString, ((QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents) ? 0 : equipment.InvoiceDetail1.Price).ToTotalString());
            }
            else
            {
                // Gone collapses the section when period 1 is not billed or has no product.
                view.FindViewById<LinearLayout>(Resource.Id.linearRent1).Visibility = Android.Views.ViewStates.Gone;
            }

            // Rent Line 1_2.
            if (equipment.RentBill1 && ((equipment.InvoiceDetail1_2 != null) && (equipment.InvoiceDetail1_2.Product != null)))
            {
                // The prorated line reuses RentPeriodCode1 and is also gated by RentBill1, so it
                // can only appear while period 1 is billed.
                string periodDescription = Common.DataLayer.Data.EquipmentRentCycle.GetPeriodDescription(equipment.RentPeriodCode1, QuickEntryInvoice.Instance.Customer.RentCalendar);

                view.FindViewById<LinearLayout>(Resource.Id.linearRent1Prorated).Visibility = Android.Views.ViewStates.Visible;
                // A non-blank ProratedRentDescriptioon setting replaces the label outright. Only
                // when it is blank does the main line's period-or-product rule apply, here using
                // InvoiceDetail1_2's product.
                view.FindViewById<TextView>(Resource.Id.txtRentCycle1Prorated).Text = string.IsNullOrWhiteSpace(BranchSettings.ProratedRentDescriptioon) ? (!BranchSettings.UseProductDescriptionForRent && (periodDescription.Length > 0) ? periodDescription : equipment.InvoiceDetail1_2.Product.Description) : BranchSettings.ProratedRentDescriptioon;  // Rent period description;
                // The price comes from InvoiceDetail1_2, so the prorated amount is shown
                // separately from the main period 1 price.
                view.FindViewById<TextView>(Resource.Id.txtRentPrice1Prorated).Text = string.Format(moneyString, ((QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents) ? 0 : equipment.InvoiceDetail1_2.Price).ToTotalString());
            }
            else
            {
                // This section is collapsed independently of the main line, so a recycled row
                // never shows an earlier item's prorated amount.
                view.FindViewById<LinearLayout>(Resource.Id.linearRent1Prorated).Visibility = Android.Views.ViewStates.Gone;
            }

            // Rent Line 2.
            if (equipment.RentBill2 && ((equipment.InvoiceDetail2 != null) && (equipment.InvoiceDetail2.Product != null)))
            {
                // Period 2 repeats the period 1 pattern with RentBill2, RentPeriodCode2 and
                // InvoiceDetail2.
                string periodDescription = Common.DataLayer.Data.EquipmentRentCycle.GetPeriodDescription(equipment.RentPeriodCode2, QuickEntryInvoice.Instance.Customer.RentCalendar);

                view.FindViewById<LinearLayout>(Resource.Id.linearRent2).Visibility = Android.Views.ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtRentCycle2).Text = !BranchSettings.UseProductDescriptionForRent && (periodDescription.Length > 0) ? periodDescription : equipment.InvoiceDetail2.Product.Description;  // Rent period description;
                view.FindViewById<TextView>(Resource.Id.txtRentPrice2).Text = string.Format(moneyString, ((QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents) ? 0 : equipment.InvoiceDetail2.Price).ToTotalString());
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.linearRent2).Visibility = Android.Views.ViewStates.Gone;
            }

            // The prorated line for period 2 is gated by RentBill2 and by InvoiceDetail2_2 having
            // a Product.
            if (equipment.RentBill2 && ((equipment.InvoiceDetail2_2 != null) && (equipment.InvoiceDetail2_2.Product != null)))
            {
                string periodDescription = Common.DataLayer.Data.EquipmentRentCycle.GetPeriodDescription(equipment.RentPeriodCode2, QuickEntryInvoice.Instance.Customer.RentCalendar);

                view.FindViewById<LinearLayout>(Resource.Id.linearRent2Prorated).Visibility = Android.Views.ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtRentCycle2Prorated).Text = string.IsNullOrWhiteSpace(BranchSettings.ProratedRentDescriptioon) ? (!BranchSettings.UseProductDescriptionForRent && (periodDescription.Length > 0) ? periodDescription : equipment.InvoiceDetail2_2.Product.Description) : BranchSettings.ProratedRentDescriptioon;  // Rent period description;
                view.FindViewById<TextView>(Resource.Id.txtRentPrice2Prorated).Text = string.Format(moneyString, ((QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents) ? 0 : equipment.InvoiceDetail2_2.Price).ToTotalString());
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.linearRent2Prorated).Visibility = Android.Views.ViewStates.Gone;
            }

            // Rent Line 3.
            if (equipment.RentBill3 && ((equipment.InvoiceDetail3 != null) && (equipment.InvoiceDetail3.Product != null)))
            {
                // The period 3 main line is driven by RentBill3, RentPeriodCode3 and
                // InvoiceDetail3.
                string periodDescription = Common.DataLayer.Data.EquipmentRentCycle.GetPeriodDescription(equipment.RentPeriodCode3, QuickEntryInvoice.Instance.Customer.RentCalendar);

                view.FindViewById<LinearLayout>(Resource.Id.linearRent3).Visibility = Android.Views.ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtRentCycle3).Text = !BranchSettings.UseProductDescriptionForRent && (periodDescription.Length > 0) ? periodDescription : equipment.InvoiceDetail3.Product.Description;  // Rent period description;
                view.FindViewById<TextView>(Resource.Id.txtRentPrice3).Text = string.Format(moneyString, ((QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents) ? 0 : equipment.InvoiceDetail3.Price).ToTotalString());
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.linearRent3).Visibility = Android.Views.ViewStates.Gone;
            }

            // The prorated line for period 3 shows the configured prorated description when set,
            // otherwise the period-or-product label.
            if (equipment.RentBill3 && ((equipment.InvoiceDetail3_2 != null) && (equipment.InvoiceDetail3_2.Product != null)))
            {
                string periodDescription = Common.DataLayer.Data.EquipmentRentCycle.GetPeriodDescription(equipment.RentPeriodCode3, QuickEntryInvoice.Instance.Customer.RentCalendar);

                view.FindViewById<LinearLayout>(Resource.Id.linearRent3Prorated).Visibility = Android.Views.ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtRentCycle3Prorated).Text = string.IsNullOrWhiteSpace(BranchSettings.ProratedRentDescriptioon) ? (!BranchSettings.UseProductDescriptionForRent && (periodDescription.Length > 0) ? periodDescription : equipment.InvoiceDetail3_2.Product.Description) : BranchSettings.ProratedRentDescriptioon;  // Rent period description;
                view.FindViewById<TextView>(Resource.Id.txtRentPrice3Prorated).Text =  string.Format(moneyString, ((QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents) ? 0 : equipment.InvoiceDetail3_2.Price).ToTotalString());
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.linearRent3Prorated).Visibility = Android.Views.ViewStates.Gone;
            }
            // Every section's visibility and text has now been set for this item.
            return view;
        }
    }
}
