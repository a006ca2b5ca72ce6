/*
 * Feeds ScheduledStop rows to a ListView. Every time a row is drawn, it looks up that stop's
 * CustomerStop in the database by CustomerStopID. The row shows the account number, sequence
 * number and name, and hides each address line that has no text.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Database;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{

	class RemainingStopsAdapter : BaseAdapter<ScheduledStop>
	{
		#region Members
			
		private List<ScheduledStop> remainingStops;
		private Activity activity;
		
		#endregion

		#region Constructors

		public RemainingStopsAdapter(Activity activity, List<ScheduledStop> stops)
		{
			this.activity = activity;
			this.remainingStops = stops;
		}

		#endregion

		#region Methods

		public override ScheduledStop this[int position]
		{
			get { return remainingStops[position]; }
		}

		public override int Count
		{
			get { return remainingStops.Count; }
		}

		public override long GetItemId(int position)
		{
			// The item ID is the ScheduledStop ID, not the customer stop's.
			return remainingStops[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
            // When no recycled view is offered, the row is inflated with no parent. A recycled row
            // keeps its old contents until they are overwritten below.
            var row = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.ViewRemainingStopsRow, null);

			if (row != null)
			{
				CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(remainingStops[position].CustomerStopID);
			
				// When the branch setting UseAdditionalAccountNumber is on, the additional account
				// number replaces the regular one in the first label.
				if (customerStop != null)
				{
					// Set Text
					row.FindViewById<TextView>(Resource.Id.lblAccountNumber).Text = string.Format(row.Context.GetString(Resource.String.AccountNumberValueFormat), (DataAccess.BranchSettings.UseAdditionalAccountNumber ? customerStop.AdditionalAccountNumber : customerStop.AccountNumber));
					row.FindViewById<TextView>(Resource.Id.lblSequenceNumber).Text = string.Format(row.Context.GetString(Resource.String.SequenceNumberValueFormat), remainingStops[position].SequenceNumber);
					row.FindViewById<TextView>(Resource.Id.lblName).Text = customerStop.Name;

                    // Visibility is set in both branches because rows are recycled: a row hidden
                    // for one stop must be shown again for the next.
                    if (customerStop.Address1.Length > 0)
                    {
                        row.FindViewById<TextView>(Resource.Id.lblAddress1).Visibility = ViewStates.Visible;
					    row.FindViewById<TextView>(Resource.Id.lblAddress1).Text = customerStop.Address1;
                    }
                    else
                    {
                        row.FindViewById<TextView>(Resource.Id.lblAddress1).Visibility = ViewStates.Gone;
                    }

                    if (customerStop.Address2.Length > 0)
                    {
                        row.FindViewById<TextView>(Resource.Id.lblAddress2).Visibility = ViewStates.Visible;
					    row.FindViewById<TextView>(Resource.Id.lblAddress2).Text = customerStop.Address2;
                    }
                    else
                    {
                        row.FindViewById<TextView>(Resource.Id.lblAddress2).Visibility = ViewStates.Gone;
                    }

                    // The line shows when any of the three parts has text. For example,
                    // Springfield, IL and 62701 give "Springfield, IL  62701", and the comma and
                    // spaces stay even when a part is empty.
                    if (customerStop.City.Length + customerStop.State.Length + customerStop.ZIP.Length > 0)
                    {
                        row.FindViewById<TextView>(Resource.Id.lblCityStateZIP).Visibility = ViewStates.Visible;
					    row.FindViewById<TextView>(Resource.Id.lblCityStateZIP).Text = customerStop.City + ", " + customerStop.State + "  " + customerStop.ZIP;
                    }
                    else
                    {
                        row.FindViewById<TextView>(Resource.Id.lblCityStateZIP).Visibility = ViewStates.Gone;
                    }
				}
			}

			return row;
			
		}
		#endregion
	}
}
