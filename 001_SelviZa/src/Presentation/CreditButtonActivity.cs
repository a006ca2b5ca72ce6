/*
 * Hosts seven tabs over one fragment container for the current invoice's stop, and each tab swaps
 * its fragment in when selected. Before the tabs are built, it copies the stop's customer stop and
 * delivery order into DriverInstructionsActivity's static fields. Results come back by request
 * code. The water statistics entry is passed to the statistics fragment whatever its result. An Ok
 * from the e-mail input sends the inspection held by the history tab, and an alert says whether it
 * was sent.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The account of the current invoice's stop, opened from the quick entry's credit status: one
    /// tab a fragment. The statistics' number entries and an inspection's e-mail address come back
    /// here; the first go on to their fragment, the second e-mails the inspection through the office.
    /// </summary>
    [Activity(Label = "@string/CreditButtonActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.CreditButtonActivity)]
    public class CreditButtonActivity : SelviZaActivity
    {
        /// <summary>
        /// Kept as fields, unlike the other tabs' fragments, because OnActivityResult reaches them
        /// after the tabs are built.
        /// </summary>
        private readonly StatisticsAndAnalysisFragment statisticsAndAnalysisFragment = new StatisticsAndAnalysisFragment();
        private readonly PropaneInspectionHistoryFragment propaneInspectionHistoryFragment = new PropaneInspectionHistoryFragment();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CreditButtonInformation);

            // The inspection history reads its stop where the driver instructions keep it.
            DriverInstructionsActivity.CustomerStop = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop;
            // Null when the stop has no scheduled stop.
            DriverInstructionsActivity.DeliveryOrder = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop?.DeliveryOrder;

            Fragment[] fragments = { new BillingInformationFragment(), new DeliveryInformationFragment(), new OpenInvoicesFragment(), new PackagePlanFragment(), new PrePayFragment(), statisticsAndAnalysisFragment, propaneInspectionHistoryFragment };
            // Matched to fragments by index, so both arrays must keep the same order and length.
            int[] tabTexts = { Resource.String.BillingInformation, Resource.String.DeliveryInformation, Resource.String.OpenInvoices, Resource.String.PackagePlans, Resource.String.PrePay, Resource.String.StatisticsAndAnalysis, Resource.String.PropaneInspectionName };

            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            for (int i = 0; i < fragments.Length; i++)
            {
                // Copied into a loop-local variable so each tab's handler keeps its own fragment
                // rather than sharing the loop counter.
                Fragment fragment = fragments[i];
                ActionBar.Tab tab = ActionBar.NewTab();
                tab.SetText(tabTexts[i]);
                tab.TabSelected += (sender, e) => e.FragmentTransaction.Replace(Resource.Id.fragment_container, fragment);
                ActionBar.AddTab(tab);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The number entry's result goes on without a resultCode check; the fragment handles
            // it.
            if (requestCode == Resource.Id.waterStatisticsNUD)
                statisticsAndAnalysisFragment.OnActivityResult(requestCode, resultCode, data);
            else if (requestCode == Resource.Layout.ActiveStop_PortraitLandscape && resultCode == Result.Ok)
            {
                // The address typed comes back in the "Input" extra, and the inspection sent is
                // the one whose history data the fragment holds.
                bool sent = new MobileAdvancedCommunications(null, this).EmailPropaneInspection(propaneInspectionHistoryFragment.HistoryData.Guid, data.GetStringExtra("Input"));
                new AlertDialog.Builder(this).SetMessage(sent ? Resource.String.EmailSent : Resource.String.ErrorSendingEmail).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
            }
        }
    }
}
