/*
 * Collects an estimated arrival time for a delivery order, hands the entered text to
 * RMLive.RMLiveOrderETA and closes the screen. The Continue button and the keyboard Done action
 * run the same checks. When the handheld class setting makes the ETA required, empty input is
 * refused. Any non-empty text must pass DateTime.TryParse. Back only closes the screen under the
 * Prompt setting, and then an empty ETA is sent.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
	[SelviZaActivity(TitleResourceId = Resource.String.InputDeliveryOrderETA), Activity(Label = "@string/InputStringActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class InputETAActivity : SelviZaActivity
	{
		private EditText txtInput;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.InputString);
            FindViewById<TextView>(Resource.Id.lblInputPrompt).Text = GetString(Resource.String.ETAPrompt);
			txtInput = FindViewById<EditText>(Resource.Id.txtInput);
			new SetInputFilter().Time(this, txtInput);
			txtInput.SetSingleLine();
			// Labelling the action Done makes the keyboard raise EditorAction with ImeAction.Done,
			// which txtInput_EditorAction routes to the Continue handler.
			txtInput.SetImeActionLabel("Done", Android.Views.InputMethods.ImeAction.Done);    
			txtInput.EditorAction += txtInput_EditorAction;
			FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			// The required-but-empty check comes first; when the ETA is optional, empty text skips
			// the parse check and is sent as an empty string.
			if (DataAccess.HandheldClassSettings.ETAInput == ETAInputType.Required && txtInput.Text.Trim().Length == 0)
			{
				new AlertDialog.Builder(this).SetMessage(Resource.String.ETAEmptyMessageText).SetPositiveButton(Resource.String.OK, delegate { }).SetCancelable(false).Create().Show();
			}
			else
			{
				DateTime dateTime;
				// With the current culture, text such as "14:30" parses, while "25:00" shows the
				// error and keeps the screen open; the parsed value is discarded and the raw text
				// is sent.
				if (txtInput.Text.Trim().Length > 0 && !DateTime.TryParse(txtInput.Text, out dateTime))
				{
					new AlertDialog.Builder(this).SetMessage(Resource.String.TimeParseError).SetPositiveButton(Resource.String.OK, delegate { }).SetCancelable(false).Create().Show();
				}
				else
				{
					SelviZa.Utilities.RMLive.RMLiveOrderETA(txtInput.Text);
                    Finish();
				}
			}
		}

		/// <summary>
		/// The keyboard Done action makes the same checks as the continue button.
		/// </summary>
		private void txtInput_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
			{
				btnContinue_Click(sender, EventArgs.Empty);
			}
		}

        public override void OnBackPressed()
        {
            // base.OnBackPressed is never called, so under any other setting the back key does
            // nothing.
            if (DataAccess.HandheldClassSettings.ETAInput == ETAInputType.Prompt)
            {
                SelviZa.Utilities.RMLive.RMLiveOrderETA("");
                Finish();
            }
        }
    }
}
