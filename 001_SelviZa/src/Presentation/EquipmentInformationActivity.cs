/*
 * Shows the details of one piece of equipment, found by the ID passed in the starting intent, as
 * four header text fields and a scrolling list of label and value rows. ShowData fills the row
 * list that the adapter reads, and it runs again after each location edit. A location edit goes
 * out to the text input activity and comes back through OnActivityResult. That method saves the
 * equipment, rebuilds the rows and records the new location on the current stop of the quick entry
 * invoice. OnCreate reads that stop record first, so a location changed earlier on the same stop
 * replaces the stored value on screen.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

using Android.Graphics;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/EquipmentInformationActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    [MangoMobileActivity(TitleResourceId = Resource.String.EquipmentInformationLabel)]
    public class EquipmentInformationActivity : MangoMobileActivity
    {
        /// <summary>
        /// List view whose adapter is set once, in OnCreate, and which is redrawn in place after an
        /// edit.
        /// </summary>
        private ListView lstEquipmentInformation;
        /// <summary>
        /// Equipment being shown; it stays null when the ID from the intent matches no record, and
        /// then no rows are built.
        /// </summary>
        private Equipment equipment;
        /// <summary>
        /// Stays null when no equipment was found, so the list view gets no adapter and shows no
        /// rows.
        /// </summary>
        private EquipmentInformationAdapter adapter;
        /// <summary>
        /// Rows as two-element arrays, label first and value second; this same list object is
        /// handed to the adapter, so clearing and refilling it changes what the adapter shows.
        /// </summary>
        private List<string[]> equipmentInformation = new List<string[]>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.EquipmentInformationLayout);

            // A missing extra gives 0, which is passed to Find unchanged.
            long equipmentID = Intent.GetLongExtra("EquipmentID", 0);
            equipment = DataAccess.Database.Find<Equipment>(equipmentID);
			// A change record already kept on the current stop for this equipment carries a
			// location edited earlier on that stop; it is applied to the in-memory copy only, with
			// no save here.
			CustomerEquipmentChange customerEquipmentChange = equipment == null ? null : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipmentChange.Find(find => find.EquipmentID == equipment.ID);
			if (customerEquipmentChange != null)
			{
				equipment.Location = customerEquipmentChange.Location;
			}

			Button btnEditLocation = FindViewById<Button>(Resource.Id.btnEditInformation);

            lstEquipmentInformation = FindViewById<ListView>(Resource.Id.lstEquipmentInformation);

            btnEditLocation.Click += btnEditLocation_Click;
            // The history screen gets the ID under the same key this activity reads.
            FindViewById<Button>(Resource.Id.btnHistory).Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(EquipmentServiceHistoryActivity));
                intent.PutExtra("EquipmentID", equipment.ID);
                StartActivity(intent);
            };

            // Must run before the adapter is assigned, because ShowData is what creates it.
            ShowData();

            lstEquipmentInformation.Adapter = adapter;
            lstEquipmentInformation.ChoiceMode = ChoiceMode.Single;
            lstEquipmentInformation.FastScrollEnabled = true;
            lstEquipmentInformation.SetSelector(Resource.Color.activated_background);
        }

        /// <summary>
        /// Rebuilds every row from the current equipment and does nothing when equipment is null.
        /// Rows keep a fixed order: general details, a spacer, a heading, purchase and sale
        /// details, then one block for each rent slot whose period code is non-empty.
        /// </summary>
        private void ShowData()
        {
            if (equipment != null)
            {
                FindViewById<TextView>(Resource.Id.txtEquipmentSerialNumber).Text = equipment.SerialNumber;
                FindViewById<TextView>(Resource.Id.txtEquipmentEquipmentType).Text = EquipmentType.GetDescription(equipment.EquipmentTypeID);
                FindViewById<TextView>(Resource.Id.txtEquipmentEquipmentStyle).Text = EquipmentStyle.GetDescription(equipment.EquipmentStyleID);
                FindViewById<TextView>(Resource.Id.txtEquipmentModel).Text = equipment.Model;

                // Clearing first matters when OnActivityResult calls this a second time; without
                // it every row would appear twice.
                equipmentInformation.Clear();

                // A null date shows as empty text; a set date shows only its date part, in the
                // short date form of the current culture.
                equipmentInformation.Add(new string[] { GetString(Resource.String.LastChangeDateLabel), (equipment.LastChangeDate == null ? "" : equipment.LastChangeDate.Value.Date.ToShortDateString()) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.BranchLabel), equipment.BranchId });
                equipmentInformation.Add(new string[] { GetString(Resource.String.LocationLabel), equipment.Location });
                equipmentInformation.Add(new string[] { GetString(Resource.String.FirstInstalledLabel), (equipment.FirstInstalledDate == null ? "" : equipment.FirstInstalledDate.Value.Date.ToShortDateString()) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.Serial2Label), equipment.SerialNumber2 });
                equipmentInformation.Add(new string[] { GetString(Resource.String.StatusLabel), equipment.Status });
                equipmentInformation.Add(new string[] { GetString(Resource.String.StatusDateLabel), (equipment.StatusDate == null ? "" : equipment.StatusDate.Value.Date.ToShortDateString()) });
                // A pair of empty strings gives a blank spacer row.
                equipmentInformation.Add(new string[] { "", "" });
                // The label equals the rent caption, so the adapter draws this row as a centred
                // heading that shows only the value, here the manufacturer caption.
                equipmentInformation.Add(new string[] { GetString(Resource.String.RentLabel), GetString(Resource.String.Manufacturer) });
                string manufacturer = "";
                // A ManufacturerID of -1 skips the lookup, and an ID with no matching record also
                // leaves the value empty.
                if (equipment.ManufacturerID != -1)
                {
                    Manufacturer itemManufacturer = DataAccess.Database.Find<Manufacturer>(equipment.ManufacturerID);
                    if (itemManufacturer != null)
                    {
                        manufacturer = itemManufacturer.Description;
                    }
                }
                equipmentInformation.Add(new string[] { GetString(Resource.String.ManufacturerLabel), manufacturer });
                equipmentInformation.Add(new string[] { GetString(Resource.String.ManufacturedDateLabel), (equipment.ManufacturedDate == null ? "" : equipment.ManufacturedDate.Value.Date.ToShortDateString()) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.PurchaseDateLabel), (equipment.PurchasedDate == null ? "" : equipment.PurchasedDate.Value.Date.ToShortDateString()) });
                // The N format adds group separators and PriceDecimals decimal places; with
                // PriceDecimals 2, a cost of 1234.5 shows as 1,234.50 under an English culture.
                equipmentInformation.Add(new string[] { GetString(Resource.String.PurchasedCostLabel), equipment.PurchasedCost.ToString("N" + DataAccess.BranchSettings.PriceDecimals) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.WarrantyLabel), (equipment.WarrantyDate == null ? "" : equipment.WarrantyDate.Value.Date.ToShortDateString()) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.SoldPriceLabel), equipment.SoldPrice.ToString("N" + DataAccess.BranchSettings.PriceDecimals) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.SoldDateLabel), (equipment.SoldDate == null ? "" : equipment.SoldDate.Value.Date.ToShortDateString()) });
                // Only the Rental1 and Sale movement types get text; any other SoldAs value shows
                // as empty.
                equipmentInformation.Add(new string[] { GetString(Resource.String.SoldAsLabel), equipment.SoldAs == (int)EquipmentMovementInvoiceType.Rental1 ? GetString(Resource.String.SoldAsRentLabel) : equipment.SoldAs == (int)EquipmentMovementInvoiceType.Sale ? GetString(Resource.String.SoldAsSoldLabel) : "" });
                equipmentInformation.Add(new string[] { GetString(Resource.String.DepositPaidLabel), equipment.DepositAmount.ToString("N" + DataAccess.BranchSettings.PriceDecimals) });
                // Each flag shows as the localized yes or no text.
                equipmentInformation.Add(new string[] { GetString(Resource.String.FinanceLabel), (equipment.Finance ? GetString(Resource.String.IsYesLabel) : GetString(Resource.String.IsNoLabel)) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.OwnedLabel), (equipment.Owned ? GetString(Resource.String.IsYesLabel) : GetString(Resource.String.IsNoLabel)) });
                equipmentInformation.Add(new string[] { GetString(Resource.String.ActiveLeaseLabel), (equipment.ActiveLease ? GetString(Resource.String.IsYesLabel) : GetString(Resource.String.IsNoLabel)) });

                // A rent slot is listed only when its period code is non-empty, so equipment with
                // only slot 1 filled gets a single rent block.
                if (equipment.RentPeriodCode1.Length > 0)
                {
                    equipmentInformation.Add(new string[] { "", "" });
                    // XLabel is formatted with the slot number, and the rent caption as label
                    // makes this a heading row again.
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentLabel), string.Format(GetString(Resource.String.XLabel), 1) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentPeriodLabel), equipment.RentPeriodCode1 });
                    string rentProductDescription = "";
                    // A product ID with no matching record leaves the product description empty.
                    Product rentProduct = DataAccess.Database.Find<Product>(equipment.RentProductID1);
                    if (rentProduct != null)
                    {
                        rentProductDescription = rentProduct.Description;
                    }
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentProductLabel), rentProductDescription });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentRateLabel), equipment.RentRate1.ToString("N" + DataAccess.BranchSettings.PriceDecimals) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentDaysLabel), equipment.RentDay1.ToString() });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentStartDateLabel), (equipment.RentStartDate1 == null ? "" : equipment.RentStartDate1.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentStopDateLabel), (equipment.RentStopDate1 == null ? "" : equipment.RentStopDate1.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentLastDateLabel), (equipment.RentLastDate1 == null ? "" : equipment.RentLastDate1.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentPendingDateLabel), (equipment.RentPendingDate1 == null ? "" : equipment.RentPendingDate1.Value.Date.ToShortDateString()) });
                    // Revenue uses TotalsDecimals rather than PriceDecimals; with TotalsDecimals
                    // 0, a value of 1234.56 shows as 1,235.
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentYearlyRevenueLabel), equipment.RentYearlyRevenue1.ToString("N" + DataAccess.BranchSettings.TotalsDecimals) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentTotalRevenueLabel), equipment.RentTotalRevenue1.ToString("N" + DataAccess.BranchSettings.TotalsDecimals) });
                }
                // Slot 2 repeats the slot 1 rows, reading its own fields.
                if (equipment.RentPeriodCode2.Length > 0)
                {
                    equipmentInformation.Add(new string[] { "", "" });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentLabel), string.Format(GetString(Resource.String.XLabel), 2) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentPeriodLabel), equipment.RentPeriodCode2 });
                    string rentProductDescription = "";
                    Product rentProduct = DataAccess.Database.Find<Product>(equipment.RentProductID2);
                    if (rentProduct != null)
                    {
                        rentProductDescription = rentProduct.Description;
                    }
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentProductLabel), rentProductDescription });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentRateLabel), equipment.RentRate2.ToString("N" + DataAccess.BranchSettings.PriceDecimals) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentDaysLabel), equipment.RentDay2.ToString() });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentStartDateLabel), (equipment.RentStartDate2 == null ? "" : equipment.RentStartDate2.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentStopDateLabel), (equipment.RentStopDate2 == null ? "" : equipment.RentStopDate2.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentLastDateLabel), (equipment.RentLastDate2 == null ? "" : equipment.RentLastDate2.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentPendingDateLabel), (equipment.RentPendingDate2 == null ? "" : equipment.RentPendingDate2.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentYearlyRevenueLabel), equipment.RentYearlyRevenue2.ToString("N" + DataAccess.BranchSettings.TotalsDecimals) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentTotalRevenueLabel), equipment.RentTotalRevenue2.ToString("N" + DataAccess.BranchSettings.TotalsDecimals) });
                }
                // Slot 3 repeats the same rows, reading its own fields.
                if (equipment.RentPeriodCode3.Length > 0)
                {
                    equipmentInformation.Add(new string[] { "", "" });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentLabel), string.Format(GetString(Resource.String.XLabel), 3) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentPeriodLabel), equipment.RentPeriodCode3 });
                    string rentProductDescription = "";
                    Product rentProduct = DataAccess.Database.Find<Product>(equipment.RentProductID3);
                    if (rentProduct != null)
                    {
                        rentProductDescription = rentProduct.Description;
                    }
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentProductLabel), rentProductDescription });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentRateLabel), equipment.RentRate3.ToString("N" + DataAccess.BranchSettings.PriceDecimals) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentDaysLabel), equipment.RentDay3.ToString() });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentStartDateLabel), (equipment.RentStartDate3 == null ? "" : equipment.RentStartDate3.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentStopDateLabel), (equipment.RentStopDate3 == null ? "" : equipment.RentStopDate3.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentLastDateLabel), (equipment.RentLastDate3 == null ? "" : equipment.RentLastDate3.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentPendingDateLabel), (equipment.RentPendingDate3 == null ? "" : equipment.RentPendingDate3.Value.Date.ToShortDateString()) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentYearlyRevenueLabel), equipment.RentYearlyRevenue3.ToString("N" + DataAccess.BranchSettings.TotalsDecimals) });
                    equipmentInformation.Add(new string[] { GetString(Resource.String.RentTotalRevenueLabel), equipment.RentTotalRevenue3.ToString("N" + DataAccess.BranchSettings.TotalsDecimals) });
                }

                // The adapter wraps this list object itself, so the rows it shows are whatever the
                // field holds when the view is redrawn.
                adapter = new EquipmentInformationAdapter(this, equipmentInformation);
            }
        }

        /// <summary>
        /// Opens the text input activity prefilled with the current location; the button's view ID
        /// is also the request code that OnActivityResult checks.
        /// </summary>
        void btnEditLocation_Click(object sender, EventArgs e)
        {
            InputStringActivity.GetString(this, Resource.Id.btnEditInformation, Resource.String.EditLocationLabel, 40, true, false, equipment.Location, true, Android.Text.InputTypes.ClassText);
        }

        /// <summary>
        /// Acts only on an Ok result from the location edit that carries data; a cancelled or other
        /// result leaves the equipment and rows unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if ((resultCode == Android.App.Result.Ok) && (requestCode == Resource.Id.btnEditInformation) && (data != null))
            {
                // The typed text comes back under the Input extra.
                equipment.Location = data.GetStringExtra("Input");

                // The new location is written to the database first, and then the rows are rebuilt
                // to show it.
                DataAccess.Database.SaveItem(equipment);

                ShowData();

                // The stop's existing change record for this equipment is reused, or a new one is
                // added, so repeated edits here add no duplicates. OnCreate reads this record when
                // the screen opens again on the same stop.
                CustomerEquipmentChange customerEquipmentChange = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipmentChange.Find(find => find.EquipmentID == equipment.ID);
                if (customerEquipmentChange == null)
                {
                    customerEquipmentChange = new CustomerEquipmentChange();
                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipmentChange.Add(customerEquipmentChange);
                }
                customerEquipmentChange.Type = EquipmentMovementType.Changed;
                customerEquipmentChange.EquipmentID = equipment.ID;
                customerEquipmentChange.Location = equipment.Location;

                // Redraws the visible rows from the refilled list.
                lstEquipmentInformation.InvalidateViews();
            }
        }

        /// <summary>
        /// Back always returns Ok with the equipment ID and the current location, even when nothing
        /// was edited, so the caller can refresh its copy. Equipment that was not found returns Ok
        /// without them.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent resultIntent = new Intent();
            if (equipment != null)
            {
                resultIntent.PutExtra("EquipmentId", equipment.ID);
                resultIntent.PutExtra("Location", equipment.Location);
            }
            SetResult(Android.App.Result.Ok, resultIntent);
            Finish();
        }
    }
}
