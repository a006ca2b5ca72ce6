/*
 * Lets the user pick a message template for one customer stop and, after confirming, sends it for
 * that stop's route. The stop ID arrives as an intent extra, and a list tap only records the
 * chosen position. The send button does the work: it reads the template from the adapter by that
 * position and loads the stop from the database. On confirmation it sends the message, runs
 * processing, returns Ok to the caller and closes.
 */
using System;
using SelviZa.Common.DataLayer.Data;
using Android.Content;
using Android.App;
using Android.OS;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
namespace SelviZa.Presentation
{
	[Activity (Label = "@string/CustomerNotificationActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity (TitleResourceId = Resource.String.CustomerNotificationActivity)]
	public class CustomerNotificationActivity: MangoMobileActivity {
		Android.Widget.ListView lstTemplates;
		Android.Widget.ImageButton btnSendMessage;
		SelviZa.Adapter.CMCTemplateAdapter templateAdapter;
		/// <summary>
		/// -1 means no template has been chosen yet, so the send button ignores taps until a list
		/// item is clicked.
		/// </summary>
		int selectedTemplate = -1;
		/// <summary>
		/// Stays 0 when the extra is missing, which also blocks sending.
		/// </summary>
		long customerStopId;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.CustomerNotificationActivity);

			customerStopId = this.Intent.GetLongExtra ("CustomerStopId", 0L);

			templateAdapter = new SelviZa.Adapter.CMCTemplateAdapter (this);

			lstTemplates = FindViewById<Android.Widget.ListView> (Resource.Id.lstTemplates);
			lstTemplates.Adapter = templateAdapter;

			lstTemplates.ChoiceMode = Android.Widget.ChoiceMode.Single;
			lstTemplates.FastScrollEnabled = true;
			lstTemplates.SetSelector (Resource.Drawable.highlight_selector);

			lstTemplates.ItemClick += lstTemplates_ItemClick;

			btnSendMessage = FindViewById<Android.Widget.ImageButton> (Resource.Id.btnSendMessage);
			btnSendMessage.Click += btnSendMessage_Click;
		}

		void lstTemplates_ItemClick (object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			selectedTemplate = e.Position;
		}

		void btnSendMessage_Click (object sender, EventArgs e)
		{
			// Sending needs both a chosen template and a positive stop ID; otherwise the tap does
			// nothing and shows the user no message.
			if (selectedTemplate > -1 && customerStopId > 0L) {
				var template = templateAdapter [selectedTemplate];
				var customerStop = DataAccess.Database.Find<CustomerStop> (customerStopId);
				// A stop ID with no matching row also ends quietly.
				if (customerStop != null) {
					Dialog broadcastDialog = new AlertDialog.Builder (this)
						.SetTitle (string.Format(GetString(Resource.String.SendInformationMessage), template.MessageType.ToDescription()))
						.SetMessage (string.Format(GetString(Resource.String.ConfirmSendMessage), template.MessageType.ToDescription(), template.Description, customerStop.Name))

						.SetPositiveButton (Resource.String.Send , (s, de) => {
							Utilities.RMLive.RMLiveSendMessage (customerStop.RouteId, template.Code);
							Utilities.RMLive.Process (false, false, false);
							// Ok tells the calling screen that a message went out; Cancel only
							// closes the dialog and keeps this screen open.
							this.SetResult (Result.Ok);
							this.Finish ();
						})

						.SetNegativeButton (Resource.String.Cancel, (s, de) => {
							return;
						})

						.Create ();
					broadcastDialog.Show ();
				}
			}
		}
	}
}
