/*
 * Lists every scheduled stop that has no transaction invoice header yet and offers to print them.
 * The print button is enabled only when the list is non-empty. Confirming the dialog creates a
 * PrintRemainingStopsReport and calls its InitializePrint with this activity.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Utility;


namespace SelviZa.Presentation
{

	[Activity(Label = "@string/ViewRemainingStopsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.RemainingStopsLabel)]
	public class ViewRemainingStopsActivity : SelviZaActivity
	{

		#region Members

		private RemainingStopsAdapter remainingStopsAdapter;

		#endregion

		#region Events

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.ViewRemainingStops);

			// Populate list of remaining stops
			List<ScheduledStop> remainingStops = DataAccess.Database.Table<ScheduledStop>().Where(data => data.TransactionInvoiceHeaderID == null).ToList();

			// The list is read once in OnCreate, so stops invoiced while this screen is open stay
			// listed until it is recreated.
			remainingStopsAdapter = new RemainingStopsAdapter(this, remainingStops);

			// Set events
			ImageButton btnPrint = FindViewById<ImageButton>(Resource.Id.btnPrint);
			ListView lstRemainingStops = FindViewById<ListView>(Resource.Id.lstRemainingStops);

			btnPrint.Click += new EventHandler(btnPrint_Click);

			// With no remaining stops the button stays disabled, so the dialog and report are
			// never reached.
			btnPrint.Enabled = remainingStops.Count > 0;

			lstRemainingStops.Adapter = remainingStopsAdapter;
			lstRemainingStops.FastScrollEnabled = true;
			lstRemainingStops.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(lstRemainingStops_Click);
			lstRemainingStops.ChoiceMode = ChoiceMode.Single;
			// Single choice mode with this selector drawable highlights the tapped row.
			lstRemainingStops.SetSelector(Resource.Drawable.list_selector_background);
		}


		private void lstRemainingStops_Click(object sender, AdapterView.ItemClickEventArgs e)
		{
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
            new AlertDialog.Builder(this).SetMessage(Resource.String.PrintRemainingStopsMessage).
            SetPositiveButton(Resource.String.YesText, (alertDialogSender, alertDialogEventArgs) =>
            {
                // A new report is built for each confirmation; choosing No closes the dialog with
                // no further action.
                PrintRemainingStopsReport report = new PrintRemainingStopsReport();
                report.InitializePrint(this);
            }).
            SetNegativeButton(Resource.String.NoText, (alertDialogSender, alertDialogEventArgs) =>
            {
            }).Create().Show();
		}

		#endregion

	}
}
