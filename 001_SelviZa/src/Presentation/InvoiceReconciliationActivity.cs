/*
 * Shows the reconciliation list for sales invoices, future orders or one route's orders, chosen
 * from the intent extras, and offers printing. OnCreate fills the rows through
 * InvoiceReconciliation.Get, shows the amount and quantity totals and binds the list adapter.
 * Tapping a row stores that row's invoice header ID. Print then reprints that single invoice, or
 * prints the full reconciliation report for the current type and route when nothing is selected.
 * The two settlement buttons print their reports after a confirmation dialog.
 */
using System;
using Android.App;
using SelviZa.Common.DataLayer.Utility;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.BusinessLayer;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/InvoiceReconciliationActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class InvoiceReconciliationActivity : SelviZaActivity
	{
		private InvoiceReconciliationAdapter invoiceReconciliationAdapter;
		/// <summary>
		/// -1 means nothing is selected; btnPrint_Click tests for a value above 0, so the closing
		/// Total rows, whose ID is 0, also count as no selection.
		/// </summary>
		private long selectedInvoiceHeaderId = -1;
        private string routeId = null;
        private ListView lstInvoices;
        private ReconciliationType reconciliationType = ReconciliationType.Invoices;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.InvoiceReconciliation);
            routeId = Intent.GetStringExtra("RouteId");
            // The FutureOrders extra takes precedence over RouteId; a missing or blank route
            // leaves the type as Invoices.
            if (Intent.GetBooleanExtra("FutureOrders", false))
            {
                reconciliationType = ReconciliationType.FutureOrders;
            }
            else if (!string.IsNullOrWhiteSpace(routeId))
            {
                reconciliationType = ReconciliationType.CustomerOrders;
            }
			List<InvoiceReconciliation.Data> dataList = new List<InvoiceReconciliation.Data>();
			decimal amount;
			decimal quantity;
			// The route is passed for every type, but Get only uses it for CustomerOrders.
			InvoiceReconciliation.Get(this, ref dataList, out amount, out quantity, reconciliationType, routeId);
			invoiceReconciliationAdapter = new InvoiceReconciliationAdapter(this, dataList);
			FindViewById<ImageButton>(Resource.Id.btnPrint).Click += btnPrint_Click;
			FindViewById<Button>(Resource.Id.btnSettlementSummary).Click += btnSettlementSummary_Click ;
			FindViewById<Button>(Resource.Id.btnSettlementPlus).Click += btnSettlementPlus_Click;
            // Each type sets its own title and amount label; the quantity label uses the same
            // format for all three.
            switch (reconciliationType)
            {
                case ReconciliationType.CustomerOrders:
                    Title = GetString(Resource.String.OrdersReconciliationTitle);
                    FindViewById<TextView>(Resource.Id.lblAmountTotal).Text = String.Format(GetString(Resource.String.OrdersReconciliationAmountTotal), amount.ToTotalString());
                    FindViewById<TextView>(Resource.Id.lblQuantityTotal).Text = String.Format(GetString(Resource.String.InvoiceReconciliationQuantityTotal), quantity.ToQuantityString());
                    break;
                case ReconciliationType.FutureOrders:
                    Title = GetString(Resource.String.FutureOrderReconciliationTitle);
                    FindViewById<TextView>(Resource.Id.lblAmountTotal).Text = String.Format(GetString(Resource.String.FutureOrderReconciliationAmountTotal), amount.ToTotalString());
                    FindViewById<TextView>(Resource.Id.lblQuantityTotal).Text = String.Format(GetString(Resource.String.InvoiceReconciliationQuantityTotal), quantity.ToQuantityString());
                    break;
                case ReconciliationType.Invoices:
                    Title = GetString(Resource.String.InvoiceReconciliationTitle);
                    FindViewById<TextView>(Resource.Id.lblAmountTotal).Text = String.Format(GetString(Resource.String.InvoiceReconciliationAmountTotal), amount.ToTotalString());
                    FindViewById<TextView>(Resource.Id.lblQuantityTotal).Text = String.Format(GetString(Resource.String.InvoiceReconciliationQuantityTotal), quantity.ToQuantityString());
                    break;
            }
            lstInvoices = FindViewById<ListView>(Resource.Id.lstInvoices);
			lstInvoices.Adapter = invoiceReconciliationAdapter;
			lstInvoices.FastScrollEnabled = true;
			lstInvoices.ItemClick += lstInvoices_ItemClick;
			lstInvoices.ChoiceMode = ChoiceMode.Single;
			lstInvoices.SetSelector(Resource.Drawable.ListSelector);
		}
		
		private void btnSettlementPlus_Click(object sender, EventArgs e)
		{
			new AlertDialog.Builder(this).SetMessage(Resource.String.PrintSettlementPlusPrompt).SetPositiveButton(Resource.String.Print, delegate
			{
				PrintSettlementPlus print = new PrintSettlementPlus();
				print.InitializePrint(this);
			}).SetNegativeButton(Resource.String.Cancel, delegate { }).Create().Show();
		}
						
		private void btnSettlementSummary_Click(object sender, EventArgs e)
		{
			new AlertDialog.Builder(this).SetMessage(Resource.String.PrintSettlementSummaryPrompt).SetPositiveButton(Resource.String.Print, delegate
			{
				PrintSettlementSummary print = new PrintSettlementSummary();
				print.InitializePrint(this);
			}).SetNegativeButton(Resource.String.Cancel, delegate{}).Create().Show();
		}
		
		private void lstInvoices_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Tapping a Total row sets the selection to 0, which Print treats as no selection.
			if (e.Position >= 0)
				selectedInvoiceHeaderId = invoiceReconciliationAdapter[e.Position].InvoiceHeaderID;
		}
		
		private void btnPrint_Click(object sender, EventArgs e)
		{
			if (selectedInvoiceHeaderId > 0)
			{
				// The header is re-read before prompting; if it is not found, Print does nothing.
				TransactionInvoiceHeader header = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(selectedInvoiceHeaderId);
				if (header != null)
				{
					new AlertDialog.Builder(this).SetMessage(String.Format(GetString(Resource.String.PrintFormatDialogPrompt), GetString(reconciliationType == ReconciliationType.FutureOrders ? Resource.String.PrintFormatFutureOrder : Resource.String.PrintFormatInvoice), header.InvoiceNumber)).SetPositiveButton(Resource.String.Print, delegate
				    {
				        Invoice.Reprint(this, header.ID);
				    }).SetNegativeButton(Resource.String.Cancel, delegate {}).Create().Show();
				}
			}
			else
			{
                string message = GetString(Resource.String.ReconciliationPrintPrompt, GetString(reconciliationType == ReconciliationType.FutureOrders ? Resource.String.PrintFormatFutureOrder : Resource.String.PrintFormatInvoice));
                // Any non-null routeId, including an empty one, swaps in the route prompt, even
                // though an empty route leaves the type as Invoices.
                if (routeId != null)
                {
                    message = GetString(Resource.String.RouteReconciliationPrintPrompt);
                }
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this).SetMessage(message).SetPositiveButton(Resource.String.Print, delegate
                {
                    PrintInvoiceReconciliationReport print = new PrintInvoiceReconciliationReport();
                    // The report receives the same route and type as the screen, so it covers the
                    // same invoices.
                    print.RouteId = routeId;
                    print.ReconciliationReportType = reconciliationType;
                    print.InitializePrint(this);
                }).SetNegativeButton(Resource.String.Cancel, delegate { });
                Dialog msg = alert.Create();
                msg.Show();
            }
		}
	}
}
