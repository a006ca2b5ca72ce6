/*
 * Lists the current stop's rented equipment with the invoice's rental total and lets the user
 * toggle whether rents are removed from that stop. The toggle writes straight through to the
 * stop's RemoveRents flag, and RefreshRents then redraws the list, the total and the button label.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.OS;
using Android.Content.PM;

using System;
using SelviZa.Common.Utilities;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.BusinessLayer;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
	[SelviZaActivity(TitleResourceId = Resource.String.RentActivity)]
	[Activity(Label = "@string/RentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class RentActivity : SelviZaActivity
	{
		/// <summary>
		/// Local copy of the stop's RemoveRents flag; it is read once in OnCreate and written back
		/// on every toggle.
		/// </summary>
		private bool removeRents = false;

		private ILogging logging = Logging.SetupLogging();

		protected override void OnCreate(Bundle savedInstanceState)
		{
            logging.Debug(LoggingType.Debug, "RentActivity - OnCreate - Begin");

			base.OnCreate(savedInstanceState);

			// Create your application here
			SetContentView(Resource.Layout.RentActivity);

			if (!DataAccess.HandheldClassSettings.AllowRemovalOfRents)
			{
				// Invisible, not Gone, so the button keeps its space in the layout; its click
				// handler is still attached below.
				FindViewById<Button>(Resource.Id.btnRemoveRents).Visibility = ViewStates.Invisible;
			}

			FindViewById<ListView>(Resource.Id.lvEquipment).Adapter = new EquipmentRentAdapter(this, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RentEquipment);
			FindViewById<Button>(Resource.Id.btnRemoveRents).Click += btnRemoveRents_Click;

			// The flag must be read before RefreshRents, which picks the button label from it.
			removeRents = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents;
			RefreshRents();

            logging.Debug(LoggingType.Debug, "RentActivity - OnCreate - End");
		}

		public override void Finish()
		{
			base.Finish();

            logging.Debug(LoggingType.Debug, "RentActivity - Finish");
		}

		private void RefreshRents()
		{
			((EquipmentRentAdapter) FindViewById<ListView>(Resource.Id.lvEquipment).Adapter).NotifyDataSetChanged();

			// The rental total is recomputed from the invoice on every refresh, so it reflects the
			// latest toggle.
			FindViewById<TextView>(Resource.Id.txtEquipmentRentalTotal).Text = string.Format(GetString(Resource.String.EquipmentRents), QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.Rental, null).ToTotalString(false));

			// The label names the current state: RemoveRents while rents are being removed,
			// RemainRents otherwise.
			if (removeRents)
			{
				FindViewById<Button>(Resource.Id.btnRemoveRents).Text = GetString(Resource.String.RemoveRents);
			}
			else
			{
				FindViewById<Button>(Resource.Id.btnRemoveRents).Text = GetString(Resource.String.RemainRents);
			}
		}

		private void btnRemoveRents_Click(object sender, EventArgs e)
		{
			// The flag is changed on the stop itself, so the change stays after this activity
			// finishes, without any result being returned.
			removeRents = !removeRents;
			QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.RemoveRents = removeRents;

			RefreshRents();
		}

		#region Database Access
		#endregion
	}
}
