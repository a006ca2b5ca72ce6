/*
 * Builds, once in OnCreate, the list of surveys offered at one customer stop, and refreshes the
 * done markers each time the screen resumes. A tap opens either the disclaimer screen or the
 * survey screen with the survey and stop ids, without waiting for a result; coming back runs
 * OnResume, which reads the surveys recorded on the current invoice's current stop.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The surveys for the stop of the "CustomerStopID" extra: those assigned to the stop, and
    /// those meant for its customer type and stop type (or for any). A tapped survey opens
    /// through its disclaimer when it has one; surveys done on this invoice are marked.
    /// </summary>
    [Activity(Label = "@string/MangoSurveyListActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.MangoSurveyListActivity)]
    public class MangoSurveyListActivity : SelviZaActivity
    {
        long customerStopId;
        List<MangoSurveyHeader> surveys;
        ListView lstSurvey;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SurveyList);

            customerStopId = Intent.GetLongExtra("CustomerStopID", 0);
            var stop = Database.Find<CustomerStop>(customerStopId);
            // A missing stop leaves both null; then only assigned surveys and those with no
            // customer type and no stop type match.
            var customer = stop == null ? null : Database.Find<Customer>(stop.CustomerID);
            // Ids of the surveys assigned directly to this stop.
            var assigned = Database.Table<CustomerMangoSurvey>().Where(d => d.CustomerStopId == customerStopId).ToList().Select(d => d.MangoSurveyHeaderId).ToList();
            // Filtering runs in memory over all headers; a null field means any, so a survey with
            // a customer type and no stop type shows at every stop of customers of that type.
            surveys = Database.Table<MangoSurveyHeader>().ToList().Where(d => assigned.Contains(d.ID) ||
                ((d.CustomerTypeID == null || d.CustomerTypeID == customer?.CustomerTypeID) && (d.StopTypeId == null || d.StopTypeId == stop?.StopTypeId))).OrderBy(d => d.Name).ToList();

            lstSurvey = FindViewById<ListView>(Resource.Id.lstSurvey);
            lstSurvey.ItemClick += (sender, e) =>
            {
                var survey = surveys[e.Position];
                // A blank or whitespace disclaimer counts as none.
                var intent = new Intent(this, string.IsNullOrWhiteSpace(survey.Disclaimer) ? typeof(MangoSurveyActivity) : typeof(MangoSurveyDisclaimerActivity));
                intent.PutExtra("SurveyHeaderID", survey.ID);
                intent.PutExtra("CustomerStopID", customerStopId);
                StartActivity(intent);
            };
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Done markers come from the invoice's current stop, not from the stop in the extra.
            var done = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.Select(d => d.MangoSurveyHeaderID).ToList();
            lstSurvey.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, surveys.Select(d =>
                d.Name + (d.Required ? " *" : "") + (done.Contains(d.ID) ? "  " + GetString(Resource.String.SurveyDone) : "")).ToList());
        }
    }
}
