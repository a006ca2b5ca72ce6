/*
 * Builds the truck status screen from today's route settings: truck code, control number and
 * starting mileage in the header, a product inventory list, and a damaged-goods list built from
 * transaction returns. Empty bottle rows are folded into one summary row per deposit type before
 * display. Those summary rows are marked by a null ProductID with an empty Code, which both the
 * adapter and the print routine use to pick their plain layout. The print button turns the same
 * inventory list into text entries for PrintTruckStatusReport. The DTR button prints the daily
 * transaction report, and the equipment button opens the clean equipment view.
 */
using Android.App;
using Android.OS;
using SelviZa.Common.DataLayer.Utility;
using Android.Content;
using Android.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using System.Linq;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/TruckStatusActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.TruckStatusActivity)]
    public class TruckStatusActivity : MangoMobileActivity
    {
        /// <summary>
        /// Held as a field because btnPrint_Click prints from the same list the screen shows,
        /// including the deposit summary rows.
        /// </summary>
        List<TruckStatusData> truckInventoryList;
        List<TruckStatusData> damagedProductList;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TruckStatus);

            var truck = DataAccess.Database.Find<Truck>(DataAccess.TodaysRouteSettings.TruckID);
            // An unknown TruckID leaves the truck number blank instead of failing.
            FindViewById<TextView>(Resource.Id.lblTruckNumber).Text = truck == null ? "" : truck.Code;

            FindViewById<TextView>(Resource.Id.lblDriver).Text = DataAccess.TodaysRouteSettings.ControlNumber.ToString();
            FindViewById<TextView>(Resource.Id.lblStartingMileage).Text = DataAccess.TodaysRouteSettings.StartingMileage.ToString();

            // With net case quantities the quantity column is headed Net and its layout weight is
            // raised to 1.1.
            if (DataAccess.HandheldClassSettings.NetCaseQuantitiesFromEaches)
            {
                (FindViewById<TextView>(Resource.Id.tvEachQuantity)).Text = GetString(Resource.String.Net);
                ((LinearLayout.LayoutParams)FindViewById<LinearLayout>(Resource.Id.llTotalQuantity).LayoutParameters).Weight = 1.1F;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.tvEachQuantity).Text = GetString(Resource.String.Quantity);
            }

            FindViewById<ImageButton>(Resource.Id.btnPrintReport).Click += btnPrint_Click;

            FindViewById<Button>(Resource.Id.btnDTR).Enabled = true;
            FindViewById<Button>(Resource.Id.btnDTR).Click += btnDTR_Click;

            FindViewById<ImageButton>(Resource.Id.btnEquipment).Click += btnEquipment_Click;

            var lvProducts = FindViewById<ListView>(Resource.Id.lvProducts);
            lvProducts.FastScrollEnabled = true;
            lvProducts.ChoiceMode = ChoiceMode.None;
            lvProducts.SetSelector(Resource.Color.transparent);

            var helper = new TruckStatusHelper();
            truckInventoryList = helper.GetTruckStatusData(true);

            var deposits = new List<DepositType>();

            deposits = DepositType.GetTruckStatusEmpties();

            foreach (var deposit in deposits)
            {
                // Moves every empty bottle row of this deposit type into the deposit total. Rows
                // of 5 and 3 add 8 to deposit.Quantity and both drop to 0, so they are removed
                // afterward. The long cast drops any fractional part.
                foreach (var emptyProduct in truckInventoryList.Where(
                    d => d.Product != null && d.Product.DepositTypeID == deposit.ID && d.Product.Type == ProductType.EmptyBottle))
                {
                    deposit.Quantity += (long)emptyProduct.Quantity;
                    emptyProduct.Quantity = 0;
                }

                if (deposit.Quantity > 0)
                {
                    var statusData = new TruckStatusData
                    {
                        ProductID = null,
                        Code = "",
                        AlternateProductCode = "",
                        Description = deposit.Description,
                        Quantity = Convert.ToDecimal(deposit.Quantity)
                    };

                    // Inserting at index 0 puts summary rows above the products, with later
                    // deposit types ending up first.
                    truckInventoryList.Insert(0, statusData);
                }
            }

            // remove empty products with 0 balance
            truckInventoryList.RemoveAll(d => d.Product != null && d.Product.Type == ProductType.EmptyBottle && d.Quantity == 0);

            // Loaded up front for the damaged list, together with a map from inventory code to its
            // DamagedGoods flag; ToDictionary requires the codes to be unique.
            var allTransactionDetails = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().ToList();

            var inventoryCodeDamaged = DataAccess.Database.Table<InventoryCode>().ToDictionary(d => d.Code, d => d.DamagedGoods);

            // The total line below sums the displayed rows, summary rows included, and stays blank
            // when the list is empty.
            lvProducts.Adapter = new TruckStatusProductInventoryAdapter(this, truckInventoryList);
            (FindViewById<TextView>(Resource.Id.lblProductTotal)).Text = truckInventoryList.Any() ? truckInventoryList.Sum(d => d.Quantity).ToString() : "";

            // build damaged data
            damagedProductList = new List<TruckStatusData>();

            var lvDamagedProducts = FindViewById<ListView>(Resource.Id.lvDefectiveProducts);
            lvDamagedProducts.FastScrollEnabled = true;
            lvDamagedProducts.ChoiceMode = ChoiceMode.None;
            lvDamagedProducts.SetSelector(Resource.Color.transparent);

            // Only details with a non-blank ReturnCode whose inventory code is flagged as damaged
            // count. The dictionary indexer needs each such code to exist in the InventoryCode
            // table. Details are grouped per product.
            var groupTruckLoads = allTransactionDetails.Where(d => !string.IsNullOrWhiteSpace(d.ReturnCode) && inventoryCodeDamaged[d.ReturnCode]).GroupBy(d => d.ProductID);
            foreach (var group in groupTruckLoads)
            {
                // Quantities are summed negated, so details of -2 and -3 give a damaged quantity
                // of 5. Code and description come from the first detail in the group.
                var damageData = new TruckStatusData
                {
                    ProductID = null,
                    Code = group.First().ProductCode,
                    AlternateProductCode = group.First().Product.AlternateProductCode,
                    Description = group.First().Product.Description,
                    Quantity = group.Sum(d => d.Quantity * -1)
                };

                damagedProductList.Add(damageData);
            }

            // With no damaged rows the whole damaged section is hidden instead of showing an empty
            // list.
            if (damagedProductList.Any())
            {
                lvDamagedProducts.Adapter = new TruckStatusProductInventoryAdapter(this, damagedProductList);
                FindViewById<TextView>(Resource.Id.lblDefectiveProductTotal).Text = damagedProductList.Sum(d => d.Quantity).ToString();
            }
            else
                FindViewById<LinearLayout>(Resource.Id.llDefectiveProducts).Visibility = ViewStates.Gone;
        }

        private void btnDTR_Click(object sender, System.EventArgs e)
        {
            var DTR = new PrintDailyTransactionReport();
            DTR.InitializePrint(this);
        }

        private void btnEquipment_Click(object sender, System.EventArgs e)
        {
            DisplayCleanEquipment();
        }

        /// <summary>
        /// The CleanEquipment extra set to true makes TruckStatusEquipmentActivity open on the
        /// support equipment list.
        /// </summary>
        private void DisplayCleanEquipment()
        {
            var cleanEquipmentIntent = new Intent(this, typeof(TruckStatusEquipmentActivity));
            cleanEquipmentIntent.PutExtra("CleanEquipment", true);
            StartActivity(cleanEquipmentIntent);
        }

        /// <summary>
        /// Asks for confirmation first; only the Print button builds and sends the report.
        /// </summary>
        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            var reportConfirmation = new AlertDialog.Builder(this)
          .SetMessage(Resource.String.TruckStatusPrintConfirmationMessage)
          .SetPositiveButton(Resource.String.Print, (alertDialogSender, alertDialogEventArgs) =>
          {
              PrintTruckStatusReport printTruckStatusReport = new PrintTruckStatusReport();

              printTruckStatusReport.ReportData = new List<string>();

              // In hazmat format, rows described with the KegReturnable string are left out.
              // Ordering by Code puts deposit summary rows, whose Code is empty, before products
              // with a non-empty code.
              var toPrint = truckInventoryList.Where(d => !DataAccess.HandheldClassSettings.PrintTruckStatusReportInHazmatFormat || d.Description != GetString(Resource.String.KegReturnable))
                 .OrderBy(d => d.Code)
                 .ToList();

              foreach (var i in toPrint)
              {
                  // Deposit summary rows print as two entries. The first is the description cut or
                  // padded to 27 characters plus a space, so "Water" becomes itself followed by 23
                  // spaces. The second is the quantity.
                  if (!i.ProductID.HasValue && i.Code == "")
                  {
                      printTruckStatusReport.ReportData.Add(i.Description.Substring(0,
                          (i.Description.Length < 27 ? i.Description.Length : 27)).PadRight(27) + " ");

                      printTruckStatusReport.ReportData.Add(i.Quantity.ToString());
                  }
                  else
                  {
                      // Hazmat rows add four entries: formatted quantity, total weight as quantity
                      // times WeightPerUnit with no decimals (4 × 12.3 gives 49), description and
                      // display code.
                      if (DataAccess.HandheldClassSettings.PrintTruckStatusReportInHazmatFormat)
                      {
                          printTruckStatusReport.ReportData.Add(i.Quantity.ToQuantityString(i.ProductID));
                          printTruckStatusReport.ReportData.Add((i.Quantity * i.Product.WeightPerUnit).ToString("F0"));
                          printTruckStatusReport.ReportData.Add(i.Description);
                          printTruckStatusReport.ReportData.Add(i.DisplayCode);
                      }
                      else
                      {
                          // With secondary codes each product takes four entries: bracketed code,
                          // an empty entry, description and indented quantity. Otherwise it takes
                          // two: bracketed code plus description cut to 27 characters, and
                          // quantity.
                          if (DataAccess.BranchSettings.ShowSecondaryProductCode)
                          {
                              printTruckStatusReport.ReportData.Add("[" + i.DisplayCode + "] ");
                              printTruckStatusReport.ReportData.Add("");
                              printTruckStatusReport.ReportData.Add(i.Description);
                              printTruckStatusReport.ReportData.Add("    " + i.Quantity.ToQuantityString(i.ProductID));
                          }
                          else
                          {
                              printTruckStatusReport.ReportData.Add("[" + i.DisplayCode + "] " + i.Description.Substring(0,
                                      (i.Description.Length < 27 ? i.Description.Length : 27)).PadRight(27) + " ");

                              printTruckStatusReport.ReportData.Add(i.Quantity.ToQuantityString(i.ProductID));
                          }
                      }
                  }
              }

              // Printing starts only after ReportData holds every row's entries.
              printTruckStatusReport.InitializePrint(this);
          })
          .SetNegativeButton(Resource.String.Cancel, (alertDialogSender, alertDialogEventArgs) => { return; });

            var dialog = reportConfirmation.Create();
            dialog.Show();
        }
    }
}
