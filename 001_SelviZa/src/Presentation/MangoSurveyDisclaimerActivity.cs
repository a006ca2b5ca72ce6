/*
 * Shows the disclaimer text stored on a survey header, then hands off to the survey screen.
 * OnCreate reads the survey header and customer stop IDs from the launching intent, looks up the
 * matching header in the local database and fills the label. The Continue button passes both IDs
 * on unchanged in a new intent and then closes this screen.
 */
using System.Linq;
using Android.App;
using Android.OS;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/MangoSurveyDisclaimerActivity")]
    [MangoMobileActivity(TitleResourceId = Resource.String.MangoSurveyDisclaimerActivity)]
    public class MangoSurveyDisclaimerActivity : MangoMobileActivity
    {
        /// <summary>
        /// -1 marks an ID that was missing from the intent and is forwarded as is.
        /// </summary>
        private long surveyHeaderID = -1;
        private long customerStopID = -1;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.MangoSurveyDisclaimerLayout);

            surveyHeaderID = this.Intent.GetLongExtra("SurveyHeaderID", -1);
            customerStopID = this.Intent.GetLongExtra("CustomerStopID", -1);

            var header = DataAccess.Database.Table<Common.DataLayer.Data.MangoSurveyHeader>().Where(find => find.ID == surveyHeaderID).FirstOrDefault();
            var disclaimer = this.FindViewById<Android.Widget.TextView>(Resource.Id.lblSurveyDisclaimer);
            // When no header matches, the label is left empty instead of failing.
            disclaimer.Text = header != null ? header.Disclaimer : string.Empty;
            this.FindViewById<Android.Widget.ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
        }

        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            var activity = new Android.Content.Intent(this, typeof(MangoSurveyActivity));
            activity.PutExtra("SurveyHeaderID", surveyHeaderID);
            activity.PutExtra("CustomerStopID", customerStopID);

            this.StartActivityForResult(activity, Resource.String.MangoSurveyActivity);

            // Finishing removes the disclaimer from the back stack, so leaving the survey does not
            // return here.
            Finish();
        }
    }
}
