/*
 * Edits the three wait periods of the current Axon transaction. OnCreate copies the transaction's
 * start, end and charged values into arrays indexed 0 to 2 and wires each row's views. Taps change
 * only those arrays and the screen, and btnContinue_Click writes all of them back to
 * Axon.Data.Transaction at once. Nothing is written to the transaction before Continue is pressed.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The three wait times of an Axon haul: a tap on a start or end stamps the time now, and the
    /// time charged (hours) follows from them or is typed. Continue keeps them on the transaction.
    /// </summary>
    [Activity(Label = "@string/AxonInputWaitTimesActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.AxonInputWaitTimesActivity)]
    public class AxonInputWaitTimesActivity : SelviZaActivity
    {
        /// <summary>
        /// Parallel arrays: index n holds row n+1, matching WaitTimeStart1, WaitTimeEnd1 and
        /// TimeCharged1 for index 0.
        /// </summary>
        TextView[] txtStart, txtEnd;
        EditText[] txtCharged;
        DateTime?[] start, end;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AxonInputWaitTimes);

            var transaction = Axon.Data.Transaction;
            start = new[] { transaction.WaitTimeStart1, transaction.WaitTimeStart2, transaction.WaitTimeStart3 };
            end = new[] { transaction.WaitTimeEnd1, transaction.WaitTimeEnd2, transaction.WaitTimeEnd3 };
            // Only needed to fill the fields; after this the EditTexts hold the charged hours
            // until Continue parses them.
            decimal[] charged = { transaction.TimeCharged1, transaction.TimeCharged2, transaction.TimeCharged3 };
            txtStart = new[] { FindViewById<TextView>(Resource.Id.txtStartTime1), FindViewById<TextView>(Resource.Id.txtStartTime2), FindViewById<TextView>(Resource.Id.txtStartTime3) };
            txtEnd = new[] { FindViewById<TextView>(Resource.Id.txtEndTime1), FindViewById<TextView>(Resource.Id.txtEndTime2), FindViewById<TextView>(Resource.Id.txtEndTime3) };
            txtCharged = new[] { FindViewById<EditText>(Resource.Id.txtCharged1), FindViewById<EditText>(Resource.Id.txtCharged2), FindViewById<EditText>(Resource.Id.txtCharged3) };
            for (int i = 0; i < 3; i++)
            {
                // A per-iteration copy, so each handler keeps its own row; capturing i would leave
                // every handler seeing 3 once the loop ends, which is past the arrays' end.
                int n = i;
                txtStart[i].Click += (s, e) => { start[n] = DateHelper.CurrentTime; Show(n, true); };
                txtEnd[i].Click += (s, e) => { end[n] = DateHelper.CurrentTime; Show(n, true); };
                new SetInputFilter().Numeric(txtCharged[i], 3, 2);
                // Shown with two decimals, e.g. 1.5 shows as "1.50".
                txtCharged[i].Text = charged[i].ToString("N2");
                // Passing false shows the saved times without recomputing, so a charged value
                // typed earlier survives reopening the screen.
                Show(i, false);
            }
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
        }

        /// <summary>
        /// Shows a row's times; a new stamp with both times set recomputes the hours charged.
        /// </summary>
        void Show(int i, bool stamped)
        {
            txtStart[i].Text = start[i]?.ToString("HH:mm") ?? "--:--";
            txtEnd[i].Text = end[i]?.ToString("HH:mm") ?? "--:--";
            // Hours are recomputed only on a fresh stamp with both times set and the end later
            // than the start; e.g. 09:10 to 10:25 is 75 minutes, 1.25 hours, shown "1.25". An
            // equal or earlier end leaves the typed value alone.
            if (stamped && start[i] != null && end[i] != null && end[i] > start[i])
                txtCharged[i].Text = Math.Round((decimal)(end[i].Value - start[i].Value).TotalHours, 2).ToString("N2");
        }

        void btnContinue_Click(object sender, EventArgs e)
        {
            var transaction = Axon.Data.Transaction;
            transaction.WaitTimeStart1 = start[0]; transaction.WaitTimeStart2 = start[1]; transaction.WaitTimeStart3 = start[2];
            transaction.WaitTimeEnd1 = end[0]; transaction.WaitTimeEnd2 = end[1]; transaction.WaitTimeEnd3 = end[2];
            // Whatever the field holds, typed or computed, is parsed back with the ToDecimal
            // extension.
            transaction.TimeCharged1 = txtCharged[0].Text.ToDecimal();
            transaction.TimeCharged2 = txtCharged[1].Text.ToDecimal();
            transaction.TimeCharged3 = txtCharged[2].Text.ToDecimal();
            // Result.Ok tells the caller the wait times were accepted and stored on the
            // transaction.
            SetResult(Result.Ok);
            Finish();
        }
    }
}
