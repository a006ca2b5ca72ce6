/*
 * Lets the user edit a control number passed in through the "ControlNumber" intent extra, and
 * returns the edited value to the caller under the same key. OnCreate fills and prepares the text
 * box. The editor-action handler sends the value back when the keyboard's Done action fires, and
 * it is the only place in this class that sets Result.Ok.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Database;
using Android.Content;
using Android.Content.PM;
using Android.Views.InputMethods;
using Java.Lang;
using Exception = System.Exception;

namespace SelviZa.Presentation
{
	/*===================================================================*/
	[Activity(Label = "@string/TruckControlNumberActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.TruckControlNumberActivity)]
	/*===================================================================*/
	public class TruckControlNumberActivity : SelviZaActivity
	{
		private EditText txtControlNumber;
		/*===================================================================*/
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.TruckControlNumberLayout);

			txtControlNumber = FindViewById<EditText>(Resource.Id.txtControlNumber);
			// A missing extra yields 0, so the box shows "0" rather than staying empty.
			txtControlNumber.Text = Intent.GetIntExtra("ControlNumber", 0).ToString();
			txtControlNumber.SetImeActionLabel(this.Resources.GetString(Resource.String.OK), ImeAction.Done);
			txtControlNumber.EditorAction += txtControlNumber_EditorAction;
			// Selecting the prefilled number means the first keystroke replaces it instead of
			// appending digits to it.
			txtControlNumber.SelectAll();

			new BusinessLayer.SetInputFilter().Numeric((EditText)txtControlNumber, 6, 0);

			// The keyboard opens at once because pressing Done on it is the only way this screen
			// returns a value.
			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
		}

		/*===================================================================*/
		void txtControlNumber_EditorAction(object sender, TextView.EditorActionEventArgs e) 
		{
			if(e.ActionId == ImeAction.Done)
			{
				Intent data = new Intent();

				int temInt = 0;
				// TryParse leaves temInt at 0 when the text is empty or does not fit in an int, so
				// clearing the box sends back 0.
				int.TryParse(txtControlNumber.Text, out temInt);

				data.PutExtra("ControlNumber", temInt);

				SetResult(Result.Ok, data);

				// Marking the action handled keeps the Done key from being processed any further.
				e.Handled = true;

				Finish();
			}
		}
	}
}
