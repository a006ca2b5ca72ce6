/*
 * Lets the user pick one gratis reason from every row of the GratisReason table, sorted by
 * description, and returns its ID to the calling activity. The activity loads the rows into
 * GratisReasonAdapter for a single-choice list. A tap stores the chosen ID and enables Continue,
 * which puts "GratisReasonID" in the result intent and finishes with Result.Ok.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Presentation
{
    // User chooses the gratis reason from the list of gratis items from the Gratis table     
    [Activity(Label = "@string/ChooseGratisReasonActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChooseGratisReasonActivity : SelviZaActivity
    {
        /// <summary>
        /// Holds the loaded reasons, so the item-click handler can map a tapped position back to a
        /// row ID.
        /// </summary>
        private GratisReasonAdapter gratisReasonAdapter;
        /// <summary>
        /// Stays 0 until an item is tapped. Continue is disabled until then, so 0 is never returned
        /// through that button.
        /// </summary>
        private long returnGratisReasonID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.choosegratisreason);
            try
            {
                // Loads the whole table on the UI thread. An empty table gives an empty list, and
                // Continue can never be enabled.
                List<GratisReason> gratisReasons = Database.Query<GratisReason>("SELECT * FROM GratisReason ORDER BY Description");
                gratisReasonAdapter = new GratisReasonAdapter(this, gratisReasons);

                ListView lstGratisReasons = FindViewById<ListView>(Resource.Id.lstGratisReasons);
                lstGratisReasons.Adapter = gratisReasonAdapter;
                lstGratisReasons.FastScrollEnabled = true;
                lstGratisReasons.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(lstGratisReasons_ItemClick);
                lstGratisReasons.ChoiceMode = ChoiceMode.Single;
                lstGratisReasons.SetSelector(Resource.Color.lightgray);

                ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
                // Continue starts disabled and is enabled by the first item click, which forces a
                // choice before returning.
                btnContinue.Enabled = false;
                btnContinue.Click += new EventHandler(btnContinue_Click);
            }
            catch (Exception exc)
            {
                // On a load failure both controls are disabled, so the user can only leave with
                // Back. The caller then gets no OK result.
                Android.Util.Log.Error("SelviZa-Error", "Error loading gratis codes!  Message = " + exc.Message + " [ " + exc.StackTrace + " ]");

                FindViewById<ImageButton>(Resource.Id.btnContinue).Enabled = false;
                FindViewById<ListView>(Resource.Id.lstGratisReasons).Enabled = false;

                Toast t = Toast.MakeText(this, string.Format(GetString(Resource.String.exception_GratisReasons), exc.Message, exc.StackTrace), ToastLength.Long);
                t.SetGravity(GravityFlags.Center, 0, 0);
                t.Show();
            }
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The title format receives the configured gratis label when it is non-empty,
            // otherwise the default "gratis code" string resource.
            Window.SetTitle(string.Format(GetString(Resource.String.ChooseGratisReason_Title), HandheldClassSettings.GratisLabel.Length > 0 ? HandheldClassSettings.GratisLabel : GetString(Resource.String.GratisCode)));
        }

        private void lstGratisReasons_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            if (e.Position >= 0)
            {
                FindViewById<ImageButton>(Resource.Id.btnContinue).Enabled = true;
                // Each tap overwrites the stored ID, so the last tapped reason is the one
                // returned.
                returnGratisReasonID = gratisReasonAdapter[e.Position].ID;
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            ListView lstGratisReasons = FindViewById<ListView>(Resource.Id.lstGratisReasons);

            Intent intent = new Intent();
            // The caller reads the choice from the "GratisReasonID" long extra.
            intent.PutExtra("GratisReasonID", returnGratisReasonID);
            SetResult(Result.Ok, intent);

            this.Finish();
        }
    }

    /// <summary>
    /// List adapter over an in-memory list of GratisReason rows. Positions index straight into that
    /// list, and item ids are the rows' database IDs.
    /// </summary>
    public class GratisReasonAdapter : BaseAdapter<GratisReason>
    {
        List<GratisReason> gratisReasons;
        Activity activity;

        public GratisReasonAdapter(Activity activity, List<GratisReason> gratisReasons)
        {
            this.activity = activity;
            this.gratisReasons = gratisReasons;

        }

        public override GratisReason this[int position]
        {
            get { return gratisReasons[position]; }
        }

        public override int Count
        {
            get { return gratisReasons.Count; }
        }

        public override long GetItemId(int position)
        {
            return gratisReasons[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            try
            {
                // Recycled row views are reused as they are. A new row is inflated only when the
                // list has none to hand back.
                if (view == null)
                {
                    view = activity.LayoutInflater.Inflate(Resource.Layout.gratisreasonrow, parent, false);
                }
                view.FindViewById<TextView>(Resource.Id.label).Text = gratisReasons[position].Description;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("SelviZa", "Error loading gratis reasons!  Message = " + ex.Message + " [ " + ex.StackTrace + " ]");
                // After logging, the exception is rethrown, so a bad row stops list rendering
                // instead of showing a blank label.
                throw;
            }

            return view;
        }
    }
}
