/*
 * Asks how many times to take a promotion the customer qualifies for and returns that count as
 * TakenQuantity with an Ok result. OnCreate reads the qualified count and description from the
 * intent and wires Continue. The click parses the entry and refuses anything outside 1 to the
 * qualified count. Otherwise it asks for confirmation before finishing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PromotionalTakePromotionActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivityAttribute(TitleResourceId = Resource.String.promotional_pricing_class)]
    public class PromotionalTakePromotionActivity : MangoMobileActivity
    {
        private ImageButton btnContinue;
        private EditText txtQuantity;

        /// <summary>
        /// Upper bound for the entry, read from the intent with a default of 1.
        /// </summary>
        private int qualifiedQuantity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create your application here
            SetContentView(Resource.Layout.PromotionalTakePromotionView);

            qualifiedQuantity = this.Intent.GetIntExtra("QualifiedQuantity", 1);

            FindViewById<TextView>(Resource.Id.lblPromotionDescrtion).Text = this.Intent.GetStringExtra("PromotionDescription");
            // The prompt shows the qualified count so the user knows the highest number accepted.
            FindViewById<TextView>(Resource.Id.lblError).Text = string.Format(GetString(Resource.String.promotinal_price_class_enter_quantity), qualifiedQuantity);

            txtQuantity = FindViewById<EditText>(Resource.Id.txtQuantity);

            btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += btnContinue_Click;

        }

        void btnContinue_Click(object sender, EventArgs e)
        {
            int inputValue = 0;
            // Text that is not a whole number leaves the value at zero, which the check below
            // refuses.
            int.TryParse(txtQuantity.Text, out inputValue);

            // Taking the promotion more often than qualified, or fewer than once, is refused.
            if (inputValue < 1 || inputValue > qualifiedQuantity)
            {
                // The refusal message names the qualified count, for example "3" when the customer
                // qualified three times.
                AlertDialog alertDialog = new AlertDialog.Builder(this)
                                            .SetMessage(string.Format(Resources.GetString(Resource.String.cannot_take_more_than_qualified), qualifiedQuantity))
                                            .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                                            {

                                            })
                                            .Create();

                alertDialog.Show();
            }
            else
            {
                // The confirmation shows the typed text beside the qualified count. Cancel keeps
                // the screen open, and SetCancelable(false) means the dialog only closes through
                // one of its buttons.
                AlertDialog confirmPromotionSetting = new AlertDialog.Builder(this)
                                        .SetMessage(string.Format(Resources.GetString(Resource.String.promotion_setting_confirm), txtQuantity.Text, qualifiedQuantity))
                                        .SetPositiveButton(Resource.String.YES, (alertDialogSender, alertDialogEventArgs) =>
                                        {
                                            Intent returnData = new Intent();
                                            // The parsed value already checked above is returned,
                                            // not the raw text, so leading zeros or spaces do not
                                            // reach the caller.
                                            returnData.PutExtra("TakenQuantity", inputValue);
                                            this.SetResult(Result.Ok, returnData);
                                            Finish();
                                        })
                                        .SetNegativeButton(Resource.String.cancel, (alertDialogSender, alertDialogEventArgs) =>
                                        {

                                        })
                                        .SetCancelable(false)
                                        .Create();

                confirmPromotionSetting.Show();
            }

        }
    }
}
