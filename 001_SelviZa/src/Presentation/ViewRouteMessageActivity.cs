/*
 * Pages through all RouteMessage rows one at a time, showing each row's Description and Message.
 * The messageIndex field records the current position, and the Previous and Next buttons move it.
 * Moving past the last message brings up a dialog, and answering yes sets Result.Ok and closes the
 * screen. The back button is ignored, so that dialog is the only way out. With no messages, a
 * simulated Next click shows the dialog at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Content.PM;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using Android.Widget;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/ViewRouteMessageActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.ViewRouteMessageActivity)]
	public class ViewRouteMessageActivity : MangoMobileActivity
	{
		private ImageButton btnPrevious;
		private ImageButton btnNext;
		private TextView txtRouteMessage;
		private TextView txtDescription;

		private ILogging logging = Logging.SetupLogging();

		List<RouteMessage> routeMessages;
		/// <summary>
		/// Index into routeMessages; it can reach Count or more after Next is pressed at the end.
		/// </summary>
		private int messageIndex = 0;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			//Assign the layout to the view.
			SetContentView(Resource.Layout.ViewRouteMessage);

			// Any failure while loading or wiring up the screen is logged rather than thrown.
			try
			{
				routeMessages = DataAccess.Database.Table<RouteMessage>().ToList();

				this.txtRouteMessage = FindViewById<TextView>(Resource.Id.txtRouteMessage);
				this.txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
				this.btnNext = FindViewById<ImageButton>(Resource.Id.btnNext);
				this.btnNext.Click += btnNext_Click;
				this.btnPrevious = FindViewById<ImageButton>(Resource.Id.btnPrevious);
				// Previous starts disabled because the first message has index 0.
				this.btnPrevious.Enabled = false;
				this.btnPrevious.Click += btnPrevious_Click;

				if (routeMessages.Count > 0)
				{
					SetMessage();
				}
				else
				{
					// With zero messages the index becomes 1, which is at least Count, so the
					// finish dialog appears immediately.
					btnNext.PerformClick();
				}
			}
			catch (Exception ex)
			{
				logging.Error(LoggingType.General, "Error setting up Route Messages form", ex, true);
			}
		}

		private void SetMessage()
		{
			// Indexes outside the list leave the displayed text unchanged.
			if (messageIndex > -1 && messageIndex < routeMessages.Count)
			{
				this.txtDescription.Text = routeMessages[messageIndex].Description;
				this.txtRouteMessage.Text = routeMessages[messageIndex].Message;
			}
		}

		/// <summary>
		/// Left empty so the back button does nothing.
		/// </summary>
		public override void OnBackPressed()
		{

		}

		void btnPrevious_Click(object sender, EventArgs e)
		{
			this.messageIndex--;
			btnNext.Enabled = true;
			// Previous stays enabled only while there is an earlier message to go back to.
			btnPrevious.Enabled = this.messageIndex > 0;
			SetMessage();
		}

		void btnNext_Click(object sender, EventArgs e)
		{
			btnPrevious.Enabled = true;
			this.messageIndex ++;
			// With 3 messages, Next at index 2 makes it 3 and shows the dialog; answering no
			// leaves the index at 3 and the last message still on screen.
			if (this.messageIndex >= routeMessages.Count)
			{
				new AlertDialog.Builder(this)
				.SetMessage(Resource.String.Alert_MessageFinished)
				.SetPositiveButton(Resource.String.yes, (alertDialogSender, alertDialogEventArgs) => { SetResult(Result.Ok); Finish(); })
				.SetNegativeButton(Resource.String.no, (alertDialogSender, alertDialogEventArgs) => { })
				.SetCancelable(false)
				.Create().Show();
			}
			else
				SetMessage();
		}
	}
}
