/*
 * Shows a message screen for result and hands the delivery order id it was started with back to
 * the caller. DisplayOrderScheduleMessage packs the message and id into the intent. OnCreate shows
 * the message, or closes at once when it is blank. Continue returns that id with Result.Ok when
 * the user taps the button or presses back. DisplayRMLiveQuoteMessages builds its message from
 * stored responses and goes through the same path.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using System.Linq;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/AlertDialogActivity")]
	[MangoMobileActivity(TitleResourceId = Resource.String.Message)]
	public class AlertDialogActivity : MangoMobileActivity
	{
		private long deliveryOrderId;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            // Set AlertDialog Theme.
            SetTheme(Resource.Style.ActionOverflowMenu);

			SetContentView(Resource.Layout.AlertDialog);

			string message = Intent.GetStringExtra("Message");
			// Defaults to 0 when the caller gave no id, which is also
			// DisplayOrderScheduleMessage's default.
			deliveryOrderId = Intent.GetLongExtra("DeliveryOrderId", 0);

			if (!string.IsNullOrWhiteSpace(message))
			{
				FindViewById<TextView>(Resource.Id.lblMessage).Text = message;

				// The button is wired only when there is a message; a blank message finishes
				// without setting a result, so the caller sees Android's default cancelled result.
				FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
			}
			else
			{
				Finish();
			}
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			Continue();
		}

		/// <summary>
		/// Back is treated like the button, so a shown message always returns Result.Ok rather than
		/// a cancel.
		/// </summary>
		public override void OnBackPressed()
		{
			Continue();
		}

		private void Continue()
		{
			Intent contintueIntent = new Intent();
			contintueIntent.PutExtra("DeliveryOrderId", deliveryOrderId);

			SetResult(Result.Ok, contintueIntent);
			Finish();
		}

		public static void DisplayOrderScheduleMessage(Activity activity, string message, long deliveryOrderId = 0)
		{
			var intent = new Intent(activity, typeof(AlertDialogActivity));
			intent.PutExtra("Message", message);
			intent.PutExtra("DeliveryOrderId", deliveryOrderId);
			
			// The request code is a resource id, so the caller's OnActivityResult has to match on
			// Resource.Id.btnContinue.
			activity.StartActivityForResult(intent, Resource.Id.btnContinue);
		}

		/// <summary>
		/// Shows the text of the messages still queued for RMLive, one a line; with none queued the
		/// screen closes at once.
		/// </summary>
		public static void DisplayRMLiveQuoteMessages(Activity activity)
		{
			var messages = DataAccess.TransactionDatabase.Table<TransactionRMLiveResponse>().Where(d => d.RMLiveResponse == RMLiveResponse.Message).ToList();
			// Each stored Data is split on '|' and only its second field is kept: "A|Hello|X"
			// gives "Hello", while "NoPipe" has one field and is dropped.
			DisplayOrderScheduleMessage(activity, string.Join(System.Environment.NewLine, messages.Select(d => d.Data.Split('|')).Where(d => d.Length > 1).Select(d => d[1])));
		}
	}
}
