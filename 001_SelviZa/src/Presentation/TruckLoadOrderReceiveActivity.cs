/*
 * Lets the driver receive the lines of one load order into the truck's morning inventory. OnCreate
 * loads the LoadOrderDetail rows for the "OrderNumber" extra into list, which the adapter is
 * given. Received quantities are edited only in memory, either all at once by Receive All or per
 * row through TruckProductListEnterQuantityActivity, with itemPosition linking each row tap to its
 * result. Continue writes those quantities into TruckInventory and batch-code rows, saves the
 * details, and returns how completely the order was received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content.PM;
using Java.Util;
using Android.Content;
using Android.Provider;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
	/*===================================================================*/
	[Activity(Label = "@string/TruckLoadOrderReceiveActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.TruckLoadOrderReceiveActivity)]
	/*===================================================================*/
	public class TruckLoadOrderReceiveActivity : SelviZaActivity
	{
		/// <summary>
		/// Holds the index of the row being edited between OnListItemClick and OnActivityResult; it
		/// stays -1 until a row is tapped.
		/// </summary>
		int itemPosition = -1;
		ListView lstLoadOrderDetails;
		List<LoadOrderDetail> list;
		TruckLoadOrderReceiveAdapter adapter;
		string orderNumber;
		/*===================================================================*/
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.TruckLoadOrderReceiveLayout);

			orderNumber = Intent.GetStringExtra("OrderNumber");

			list = DataAccess.Database.Table<LoadOrderDetail>().Where(row => 
					row.OrderNumber == this.orderNumber
				).ToList();

			adapter = new TruckLoadOrderReceiveAdapter(this, list);
            ImageButton btnReceiveAll = FindViewById<ImageButton>(Resource.Id.btnReceiveAll);
            btnReceiveAll.Click += btnReceiveAll_Click;

            ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += btnContinue_Click;

            lstLoadOrderDetails = FindViewById<ListView>(Resource.Id.lstLoadOrderDetails);
			lstLoadOrderDetails.FastScrollEnabled = true;
			lstLoadOrderDetails.Adapter = adapter;
			
			// When partial load orders are not allowed, rows cannot be tapped, so Receive All is
			// the only way left in this class to change received quantities.
			if(!DataAccess.HandheldClassSettings.DontAllowPartialLoadOrders)
				lstLoadOrderDetails.ItemClick += OnListItemClick;

			// This total is the ordered Quantity, not the received quantity.
			decimal qty = list.Sum(sum => sum.Quantity);

			String strQty = qty.ToQuantityString();

			FindViewById<TextView>(Resource.Id.txtTotalQty).Text = strQty;
		}

		/*===================================================================*/
		void btnReceiveAll_Click(object sender, EventArgs e)
        {
			foreach(LoadOrderDetail loadOrderDetail in list)
			{
				// This changes only the objects in memory; nothing is stored until Continue is
				// pressed.
				loadOrderDetail.ReceivedQuantity = loadOrderDetail.Quantity;
			}

			((TruckLoadOrderReceiveAdapter)lstLoadOrderDetails.Adapter).NotifyDataSetChanged();
		}
		/*===================================================================*/
		void btnContinue_Click(object sender, EventArgs e)
		{
            // fullyReceived stays true only if every row's received quantity equals its ordered
            // quantity, and notReceived stays true only if no row received more than 0. With an
            // empty list both stay true, and AllReceived is returned because it is checked first.
            bool fullyReceived = true;
            bool notReceived = true;

			try
			{
				// Only Database takes part in this transaction; the batch-code rows saved to
				// TransactionDatabase below are outside its commit and rollback.
				DataAccess.Database.BeginTransaction();

				foreach(LoadOrderDetail item in list)
				{
					// At most one inventory row is used: the first match on product, bay and
					// morning load type.
					List<TruckInventory> inventory = DataAccess.Database.Table<TruckInventory>().Where(row => 
						row.ProductID == item.ProductID && 
						row.Bay == item.BayNumber && 
						row.LoadType == TruckLoadType.Morning).ToList();

					TruckInventory truckInventory;

					if(inventory.Count > 0)
					{
						// Only the change since the last saved receipt is applied, so pressing
						// Continue again does not count twice. For example, if 4 was stored and 10
						// is entered now, QuantityDriver rises by 6; entering 3 afterwards lowers
						// it by 7.
						decimal origReceivedQty = 0;

						// This reads the detail as stored in the database, whereas item carries
						// the unsaved edit.
						LoadOrderDetail loadOrderDetail = DataAccess.Database.Find<LoadOrderDetail>(item.ID);
						if(loadOrderDetail != null)
							origReceivedQty = loadOrderDetail.ReceivedQuantity;

						truckInventory = inventory[0];
						truckInventory.QuantityDriver += (item.ReceivedQuantity - origReceivedQty);

						// The checker quantity moves together with the driver's when checker
						// values come from the load order or load verification is not needed;
						// otherwise it is left for the checker to enter.
						if(DataAccess.HandheldClassSettings.PopulateCheckerQuantitiesFromLoadOrder || DataAccess.HandheldClassSettings.MorningLoadVerificationNotRequired || !DataAccess.HandheldClassSettings.LoadVerificationRequired)
						{
							truckInventory.QuantityChecker += (item.ReceivedQuantity - origReceivedQty);
						}
					}
					else
					{
						// No inventory row exists yet, so the full received quantity is used
						// instead of a difference.
						truckInventory = new TruckInventory();
						truckInventory.ProductCode = item.ProductCode;
						truckInventory.ProductID = item.ProductID;
						truckInventory.Bay = item.BayNumber;
						truckInventory.QuantityDriver = item.ReceivedQuantity;
						if(DataAccess.HandheldClassSettings.PopulateCheckerQuantitiesFromLoadOrder || DataAccess.HandheldClassSettings.MorningLoadVerificationNotRequired || !DataAccess.HandheldClassSettings.LoadVerificationRequired)
						{
							truckInventory.QuantityChecker = item.ReceivedQuantity;
						}
						truckInventory.BrokenQuantityChecker = 0;
						truckInventory.BrokenQuantityDriver = 0;
						truckInventory.LoadType = TruckLoadType.Morning;
					}

					// Every saved row is marked not transferred, including rows that already
					// existed.
					truckInventory.Transferred = false;
					DataAccess.Database.SaveItem<TruckInventory>(truckInventory);

					// Batch details are matched by order and product only; the bay comes from the
					// detail line being processed.
					List<LoadOrderBatchDetail> batchDetailsForOrder =
					DataAccess.Database
						.Table<LoadOrderBatchDetail>()
						.Where(d => d.OrderNumber == orderNumber && d.ProductID == item.ProductID)
						.ToList();

					foreach(LoadOrderBatchDetail batchDetail in batchDetailsForOrder)
					{
						// An existing batch-code row for the same code, bay, product and morning
						// load is reused, otherwise a new one is made. Its Quantity is overwritten
						// rather than added to, so running Continue again gives the same values.
						TransactionInventoryBatchCode inventoryBatchCode =
							DataAccess.TransactionDatabase
								.Table<TransactionInventoryBatchCode>()
								.Where(
									d => d.Code == batchDetail.BatchNumber
										&& d.Bay == item.BayNumber
										&& d.ProductID == item.ProductID
										&& d.LoadType == TruckLoadType.Morning
								)
								.FirstOrDefault() ?? new TransactionInventoryBatchCode();

						inventoryBatchCode.Code = batchDetail.BatchNumber;
						inventoryBatchCode.Bay = item.BayNumber;
						inventoryBatchCode.Quantity = batchDetail.Quantity;
						if (DataAccess.HandheldClassSettings.PopulateCheckerQuantitiesFromLoadOrder
						|| DataAccess.HandheldClassSettings.MorningLoadVerificationNotRequired
						|| !DataAccess.HandheldClassSettings.LoadVerificationRequired)
						{
							inventoryBatchCode.CheckerConfirmed = batchDetail.Quantity;
						}
						inventoryBatchCode.ProductID = item.ProductID;
						inventoryBatchCode.LoadType = TruckLoadType.Morning;
						DataAccess.TransactionDatabase.SaveItem(inventoryBatchCode);
					}

                    if (item.ReceivedQuantity > 0)
                        notReceived = false;
                    if (item.ReceivedQuantity != item.Quantity)
                        fullyReceived = false;

                    // Saving the detail stores the new ReceivedQuantity, which the next Continue
                    // reads back as origReceivedQty.
                    DataAccess.Database.SaveItem<LoadOrderDetail>(item);
				}

				DataAccess.Database.Commit();
			}
			catch(Exception ex)
			{
				// After the rollback the method returns without setting a result, so the screen
				// stays open and the error is only logged.
				DataAccess.Database.Rollback();

				Logging.SetupLogging().Error(LoggingType.Common, "Error saving load order data!", ex);
				return;
			}

			// The result is returned only after a commit, worked out from the rows saved above.
			Intent data = new Intent();
            // Example: lines received 5 of 5 and 0 of 3 clear both flags, so PartiallyReceived is
            // returned.
            data.PutExtra("LoadReceivedType", Convert.ToInt32(fullyReceived ? LoadReceivedType.AllReceived: notReceived ? LoadReceivedType.NothingReceived: LoadReceivedType.PartiallyReceived));
			SetResult(Result.Ok, data);
			Finish();
		}
		/*===================================================================*/
		void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			itemPosition = e.Position;

			Intent intent = new Intent(this, typeof(TruckProductListEnterQuantityActivity));
			// The quantity screen is given bay 0, a damaged quantity of 0, and the row's current
			// received quantity as a double.
			intent.PutExtra("BayNumber", 0);
			intent.PutExtra("ProductID", list[e.Position].ProductID);
			intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.Morning));
			intent.PutExtra("CurrentQty", (double)(list[e.Position].ReceivedQuantity));
			intent.PutExtra("CurrentDamagedQty", 0.0);
			// The resource id doubles as the request code that OnActivityResult matches.
			StartActivityForResult(intent, Resource.Id.TruckProductListEnterQuantityActivity);
		}
		/*===================================================================*/
		protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if(resultCode == Result.Ok)
			{
				switch(requestCode)
				{
					case Resource.Id.TruckProductListEnterQuantityActivity:
						// The returned double is converted to decimal and written to the tapped
						// row; a missing extra gives 0. The change stays in memory until Continue.
						list[itemPosition].ReceivedQuantity = System.Convert.ToDecimal(data.GetDoubleExtra("Quantity", 0));
						((TruckLoadOrderReceiveAdapter)lstLoadOrderDetails.Adapter).NotifyDataSetChanged();

						break;
				}
			}
		}
	}
}
