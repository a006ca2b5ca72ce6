/*
 * Lets the user enter a check number, starting from any value the launching intent passed under
 * "CheckNumber", and returns it as the activity result. OnCreate fills the field, sets a numeric
 * input filter and wires the Done key to txtCheckNumber_EditorAction. That handler returns Ok with
 * the text under the same extra key, or shows a toast when the field is empty. Back returns
 * Canceled, but only after the user confirms. The check label in the title, prompt, confirmation
 * and toast uses BranchSettings.PaymentLabel2 when it is not blank.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Content.PM;
    using Android.Content;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Android.OS;

    using static BusinessLayer.InputFilters;

    using Common.DataLayer.Data;
    using static Common.DataLayer.Utility.DataAccess;

    [Activity(Label = "@string/PaymentEnterCheckNumberActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentEnterCheckNumberActivity)]
    public class PaymentEnterCheckNumberActivity : SelviZaActivity
    {
        private string checkNumber = "";
        private EditText txtCheckNumber;
        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (string.IsNullOrWhiteSpace(BranchSettings.PaymentLabel2)) Window.SetTitle(GetString(Resource.String.Check));
            else Window.SetTitle(string.Format(GetString(Resource.String.Check1), BranchSettings.PaymentLabel2));
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // GetStringExtra returns null when the caller passed no CheckNumber, so the empty
            // default is overwritten in that case.
            checkNumber = Intent.GetStringExtra("CheckNumber");
            SetContentView(Resource.Layout.PaymentEnterCheckNumber);
            FindViewById<TextView>(Resource.Id.lblEnter).Text = string.Format(GetString(Resource.String.EnterNumber), string.IsNullOrWhiteSpace(BranchSettings.PaymentLabel2) ? GetString(Resource.String.Check) : string.Format(GetString(Resource.String.Check1), BranchSettings.PaymentLabel2));
            txtCheckNumber = FindViewById<EditText>(Resource.Id.txtCheckNumber);
            txtCheckNumber.Text = checkNumber;
            // SetFilters replaces any filters from the layout with this single numeric mask.
            txtCheckNumber.SetFilters(new Android.Text.IInputFilter[] { new InputFilterNumericMask(10, 0) });
            // Labels the keyboard's action key Done, which is the only action the editor handler
            // reacts to.
            txtCheckNumber.SetImeActionLabel(this.Resources.GetText(Resource.String.Done), ImeAction.Done);
            txtCheckNumber.EditorAction += txtCheckNumber_EditorAction;
            // Asks for the soft keyboard to be shown whenever this window has focus.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }
        public override void OnBackPressed()
        {
            // Back does not finish directly: yes sets Result.Canceled and finishes, no only closes
            // the dialog, and SetCancelable(false) keeps back or outside taps from dismissing it.
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            var alert = builder.SetMessage(string.Format(GetString(Resource.String.Confirm), string.IsNullOrWhiteSpace(BranchSettings.PaymentLabel2) ? GetString(Resource.String.Check) : string.Format(GetString(Resource.String.Check1), BranchSettings.PaymentLabel2)))
                    .SetNegativeButton(Resource.String.no, (IDialogInterfaceOnClickListener)null)
                    .SetPositiveButton(Resource.String.yes, delegate
                    {
                        this.SetResult(Result.Canceled);
                        Finish();
                    })
                    .SetCancelable(false)
                    .Create();
            alert.Show();
        }

       /// <summary>
       /// Actions other than Done are ignored and e.Handled stays unset; it is set only when a
       /// number is returned.
       /// </summary>
       private void txtCheckNumber_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            var actionId = e.ActionId;
            if (actionId == ImeAction.Done)
            {
                // Any non-empty text is accepted, and the caller reads it back from the
                // CheckNumber extra.
                if (txtCheckNumber.Text != "")
                {
                    var resultIntent = new Intent();
                    resultIntent.PutExtra("CheckNumber", txtCheckNumber.Text);
                    // The result is set before Finish so the caller receives Ok together with the
                    // intent.
                    this.SetResult(Result.Ok, resultIntent);
                    e.Handled = true;
                    Finish();
                }
                else
                {
                    // Else display a toast that describes what is missing.
                    Toast.MakeText(this, string.Format(GetString(Resource.String.Missing), string.IsNullOrWhiteSpace(BranchSettings.PaymentLabel2) ? GetString(Resource.String.Check) : string.Format(GetString(Resource.String.Check1), BranchSettings.PaymentLabel2)), ToastLength.Long).Show();
                }
            }
        }
    }
}
