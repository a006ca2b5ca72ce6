/*
 * Supplies rows for a route's stop sequence, where each RouteSequenceStop is either a separator or
 * a customer stop showing sequence number, name and address. In stop-placement mode a separator
 * draws as a full red progress bar; otherwise its row shows nothing. The list is held by
 * reference, and recycled row views are bound again on every GetView call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;
using Java.Lang;
using SelviZa.Common.DataLayer.Utility;
using Java.Util;
using ZXing.Mobile;
using ZXing;

namespace SelviZa.Presentation
{
    public class SequenceListAdapter : BaseAdapter<RouteSequenceStop>
    {
        private Activity activity;
        private List<RouteSequenceStop> sequenceList;
        /// <summary>
        /// Set from the optional constructor argument; it only changes how separators draw.
        /// </summary>
        private bool stopPlacementList;

        /// <summary>
        /// These hold the views of whichever row GetView bound last; they are not per-row state.
        /// </summary>
        private TextView lblName;
        private TextView lblAddress1;
        private TextView lblAddress2;
        private TextView lblAddress3;
        private ProgressBar pbrSeparator;

        public SequenceListAdapter(Activity activity, List<RouteSequenceStop> sequenceList, bool stopPlacement = false)
        {
            this.activity = activity;
            this.sequenceList = sequenceList;
            this.stopPlacementList = stopPlacement;
        }

        public override RouteSequenceStop this[int position]
        {
            get
            {
                return sequenceList[position];
            }
        }

        public override int Count
        {
            get
            {
                return sequenceList.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // Separator rows report id 0 without reading ScheduledStop; stop rows use the
            // scheduled stop's ID.
            if(this.sequenceList[position].Separator == false)
                return this.sequenceList[position].ScheduledStop.ID;
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = this.activity.LayoutInflater.Inflate(Resource.Layout.SequenceListRow, null);

            this.pbrSeparator = view.FindViewById<ProgressBar>(Resource.Id.pbrSeparator);
            this.lblName = view.FindViewById<TextView>(Resource.Id.lblName);
            this.lblAddress1 = view.FindViewById<TextView>(Resource.Id.lblAddress1);
            this.lblAddress2 = view.FindViewById<TextView>(Resource.Id.lblAddress2);
            this.lblAddress3 = view.FindViewById<TextView>(Resource.Id.lblAddress3);

            // Each branch sets every visibility because a recycled view may last have shown the
            // other kind of row.
            if(this.sequenceList[position].Separator == true)
            {
                this.lblName.Visibility = ViewStates.Gone;
                this.lblAddress1.Visibility = ViewStates.Gone;
                this.lblAddress2.Visibility = ViewStates.Gone;
                this.lblAddress3.Visibility = ViewStates.Gone;

                if (this.stopPlacementList == true)
                {
                    // Tints the bar red and fills it to 100 so it draws as a solid line.
                    this.pbrSeparator.ProgressDrawable.SetColorFilter(Android.Graphics.Color.Red, Android.Graphics.PorterDuff.Mode.SrcIn);

                    this.pbrSeparator.Progress = 100;
                    this.pbrSeparator.Visibility = ViewStates.Visible;
                }
                else
                    this.pbrSeparator.Visibility = ViewStates.Gone;
            }
            else
            {
                this.lblName.Visibility = ViewStates.Visible;
                this.lblAddress1.Visibility = ViewStates.Visible;
                this.lblAddress2.Visibility = ViewStates.Visible;
                this.lblAddress3.Visibility = ViewStates.Visible;
                // Invisible, unlike Gone, keeps the bar's space in the row.
                this.pbrSeparator.Visibility = ViewStates.Invisible;

                this.lblName.Text = this.sequenceList[position].ScheduledStop.SequenceNumber + " " + this.sequenceList[position].CustomerStop.Name;
                this.lblAddress1.Text = this.sequenceList[position].CustomerStop.Address1;
                // An empty second address line is hidden so it takes no space.
                if (this.sequenceList[position].CustomerStop.Address2.Length > 0)
                    this.lblAddress2.Text = this.sequenceList[position].CustomerStop.Address2;
                else
                {
                    this.lblAddress2.Text = "";
                    this.lblAddress2.Visibility = ViewStates.Gone;
                }

                // Formats as city, comma, state, two spaces, then ZIP, for example "Springfield,
                // IL  62701".
                this.lblAddress3.Text = this.sequenceList[position].CustomerStop.City + ", " + this.sequenceList[position].CustomerStop.State + "  " + this.sequenceList[position].CustomerStop.ZIP;
            }

            return view;
        }
    }
}
