/*
 * Displays the text passed in the intent's "Message" extra on its own screen and closes when
 * Continue is pressed.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/MessageBoxActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.MessageBoxActivity)]
    public class MessageBoxActivity : MangoMobileActivity
    {
        private TextView lblMessageBox;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // If the extra is absent, GetStringExtra returns null and the label shows no text.
            var message = Intent.GetStringExtra("Message");

            this.SetContentView(Resource.Layout.MessageBoxLayout);
            this.lblMessageBox = this.FindViewById<TextView>(Resource.Id.lblMessageBox);
            this.lblMessageBox.Text = message;
            this.FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
        }

        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            // Closing returns control to whichever screen started this one.
            this.Finish();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
    }
}
