/*
 * Lets the user type an equipment serial number and returns it to the calling activity as an Ok
 * result with a "SerialNumber" extra. OnCreate sets up the text box and keyboard. Both the
 * keyboard's action key and the save button end in btnSave_Click, which sets the result and closes
 * the screen.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.App;
using SelviZa.Data;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;

namespace SelviZa
{
	[Activity(Label = "@string/EquipmentLoadActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.EquipmentLoadActivity)]
	public class EquipmentLoadKeypadActivity : MangoMobileActivity
	{
		EditText txtSerialNumber;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.EquipmentLoadKeypad);

			txtSerialNumber = FindViewById<EditText>(Resource.Id.txtSerialNumber);
			// Input is capped at 16 characters, and lowercase letters are turned into uppercase as
			// they are typed, so the returned serial is always uppercase.
			txtSerialNumber.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(16), new InputFilterAllCaps() });
			txtSerialNumber.SetImeActionLabel(Resources.GetString(Resource.String.Go), ImeAction.Done);
			txtSerialNumber.EditorAction += txtSerialNumber_EditorAction;

			ImageButton btnSave = FindViewById<ImageButton>(Resource.Id.btnSave);
			btnSave.Click += btnSave_Click;

			// Opens the soft keyboard right away, because this screen exists only to take typed
			// input.
			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
		}

		void txtSerialNumber_KeyPress(object sender, View.KeyEventArgs e)
		{
			if (e.KeyCode == Keycode.Enter)
			{
				btnSave_Click(sender, null);
			}
		}

		void txtSerialNumber_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			e.Handled = false;
			// Unspecified is accepted as well as Done, so a key that sends no specific action id
			// still submits; any other action is left unhandled.
			if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Unspecified)
			{
				e.Handled = true;
				btnSave_Click(sender, null);
			}
		}

		void btnSave_Click(object sender, EventArgs e)
		{
			// The text is returned as typed, with no check, so an empty box returns an empty
			// serial.
			Intent intent = new Intent();
			intent.PutExtra("SerialNumber", txtSerialNumber.Text);
			SetResult(Result.Ok, intent);
			Finish();
		}


	}
}
