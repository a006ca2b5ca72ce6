/*
 * Collects a user name and password on a login screen and returns them to the calling activity as
 * "User" and "Password" extras with an Ok result, or returns Canceled when the user goes back. If
 * the starting intent sets "PasswordOnly", the user-name row is hidden.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using System;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/UtilitiesTransferLoginActivity"), 
        MangoMobileActivity(TitleResourceId = Resource.String.UtilitiesTransferHeader)]
    public class UtilitiesTransferLoginActivity : MangoMobileActivity
    {
        // View Elements
        private EditText txtUser;
        private EditText txtPassword;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetTheme(Resource.Style.MangoLoginTheme);
            SetContentView(Resource.Layout.UtilitiesTransferLogin);

            ImageButton btnLogin = this.FindViewById<ImageButton>(Resource.Id.btnLogin);
            btnLogin.Click += new EventHandler(this.btnLogin_Click);

            var part = Intent.GetBooleanExtra("PasswordOnly", false);
            this.txtUser = this.FindViewById<EditText>(Resource.Id.txtUser);
            // txtUser is looked up even when its row is hidden, so btnLogin_Click can still read
            // it and send its text, normally empty.
            if (part)
            {
                LinearLayout llUser = this.FindViewById<LinearLayout>(Resource.Id.llUser);
                llUser.Visibility = ViewStates.Gone;
            }

            this.txtPassword = this.FindViewById<EditText>(Resource.Id.txtPassword);
            this.txtPassword.SetImeActionLabel(Resources.GetString(Resource.String.General_Login), Android.Views.InputMethods.ImeAction.Done);
            // Any editor action on the password field, including the Done key labelled above,
            // submits the same way as the button.
            this.txtPassword.EditorAction += this.btnLogin_Click;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            var resultIntent = new Intent();
            resultIntent.PutExtra("User", txtUser.Text);

            resultIntent.PutExtra("Password", txtPassword.Text);

            SetResult(Result.Ok, resultIntent);
            Finish();
        }

        public override void OnBackPressed()
        {
            // The result must be set before base.OnBackPressed finishes the activity so the caller
            // receives Canceled.
            this.SetResult(Result.Canceled);
            base.OnBackPressed();
        }
    }
}
