/*
 * Keeps a map from invoice key to applied amount and redraws the list and total after each tap.
 * The map is seeded from the invoice's existing ROA items that match a currently open item. Only
 * non-COD payments count toward the amount to spread. Continue warns when less than that is
 * applied. Save then replaces the invoice's ROA entries for the listed items with the non-zero
 * amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Spreads the on-account (ROA) payments of the invoice over the customer's open items: a
    /// tap on an item applies what is left of the payments to it, up to its open amount, or takes
    /// it off again. Continue keeps the applied amounts as the invoice's ROA open items.
    /// </summary>
    [Activity(Label = "@string/PaymentApplyROAOpenItemsActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentApplyROAOpenItemsActivity)]
    public class PaymentApplyROAOpenItemsActivity : SelviZaActivity
    {
        List<OpenItem> openItems;
        /// <summary>
        /// Keyed by InvoiceKey; an absent key means nothing applied, which Applied reports as 0.
        /// </summary>
        Dictionary<string, decimal> applied = new Dictionary<string, decimal>();
        decimal paid;
        ListView lstOpenItems;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PaymentApplyROAOpenItems);

            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            paid = invoice.Payments.Where(p => !p.COD).Sum(p => p.Amount);
            // Takes only this customer's items with an amount still open, oldest invoice first;
            // the sort runs on the loaded list.
            openItems = Database.Table<OpenItem>().Where(d => d.CustomerID == invoice.Customer.ID && d.OpenAmount > 0).ToList().OrderBy(d => d.InvoiceDate).ToList();
            foreach (var item in invoice.ROAOpenItems.Where(d => openItems.Any(o => o.InvoiceKey == d.InvoiceKey)))
                applied[item.InvoiceKey] = item.AppliedAmount;

            FindViewById<TextView>(Resource.Id.lblPaymentAmount).Text = string.Format(GetString(Resource.String.Value_PayAmount), paid.ToTotalString());
            lstOpenItems = FindViewById<ListView>(Resource.Id.lstOpenItems);
            lstOpenItems.ItemClick += (sender, e) =>
            {
                var key = openItems[e.Position].InvoiceKey;
                // A tap toggles the item. One with an amount is cleared; otherwise it gets the
                // smaller of its open amount and the unapplied rest. With 100 paid, 60 applied and
                // 50 open, it gets min(50, 40) = 40. Once all is applied it gets 0, which Save
                // skips.
                if (Applied(key) != 0)
                    applied.Remove(key);
                else
                    applied[key] = Math.Min(openItems[e.Position].OpenAmount, Math.Max(0, paid - applied.Values.Sum()));
                Show();
            };
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
            Show();
        }

        decimal Applied(string key) { decimal amount; return applied.TryGetValue(key, out amount) ? amount : 0; }

        void Show()
        {
            // A new adapter is built on each call, so every row re-reads its applied amount.
            lstOpenItems.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, openItems.Select(d =>
                string.Format(GetString(Resource.String.ROAOpenItemRow), d.InvoiceNumber, d.InvoiceDate.ToShortDateString(), d.OpenAmount.ToTotalString(), Applied(d.InvoiceKey).ToTotalString())).ToList());
            FindViewById<TextView>(Resource.Id.lblAppliedTotal).Text = string.Format(GetString(Resource.String.ROAAppliedTotal), applied.Values.Sum().ToTotalString());
        }

        void btnContinue_Click(object sender, EventArgs e)
        {
            // Asks only when there are open items to apply to; with none, or with everything
            // applied, it saves at once.
            if (applied.Values.Sum() < paid && openItems.Count > 0)
            {
                new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.AppliedAmountLessThanAmountPaidPrompt)
                    .SetPositiveButton(Resource.String.ButtonYes, (s, a) => Save())
                    .SetNegativeButton(Resource.String.ButtonNo, (s, a) => { })
                    .Create().Show();
            }
            else
            {
                Save();
            }
        }

        void Save()
        {
            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            // Clearing the listed keys first means an item taken off here loses its earlier entry
            // instead of keeping it.
            invoice.ROAOpenItems.RemoveAll(d => openItems.Any(o => o.InvoiceKey == d.InvoiceKey));
            foreach (var item in applied.Where(d => d.Value != 0))
            {
                invoice.ROAOpenItems.Add(new TransactionROAOpenItem
                {
                    InvoiceKey = item.Key,
                    AppliedAmount = item.Value,
                    RouteId = invoice.CurrentStop.CustomerStop.RouteId,
                    ScheduledStopID = invoice.CurrentStop.ScheduledStop == null ? 0 : invoice.CurrentStop.ScheduledStop.ID
                });
            }
            SetResult(Result.Ok);
            Finish();
        }
    }
}
