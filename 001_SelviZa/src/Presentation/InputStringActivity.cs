/*
 * Collects a single text or numeric value for another activity. The static GetString and GetNumber
 * helpers build an intent through NewIntent, add their type-specific extras and start this
 * activity for a result under the caller's request code; OnCreate reads those extras back to set
 * the prompt, filters and starting text. Continue checks numbers before returning the text, and
 * Back only closes when the caller allowed cancelling. The helpers' Nullable parameter is what
 * becomes the AllowCancel extra.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views.InputMethods;
using Android.Widget;

using SelviZa.BusinessLayer;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Asks for one string or number. The intent carries "Type", "Description", "Length" (for a
    /// number its whole digits, with "Decimals" and "AllowNegative"), "SingleLine",
    /// "ForceUppercase", "Input" (the value to start from), "AllowCancel" and "InputTypes"; Continue
    /// returns Ok with the text in "Input", Back returns Canceled where cancelling is allowed.
    /// </summary>
    [Activity(Label = "@string/InputStringActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.InputStringActivity)]
    public class InputStringActivity : SelviZaActivity
    {
        /// <summary>
        /// Sent as an int in the Type extra; the helpers here only send Text or Number, never
        /// AlphaNumeric or MultiLine.
        /// </summary>
        public enum InputType
        {
            Text = 0,
            Number = 1,
            AlphaNumeric = 2,
            MultiLine = 3,
        }

        public enum InputTypes
        {
            Text = Android.Text.InputTypes.ClassText,
        }

        private EditText txtInput;
        private InputType type;

        /// <summary>
        /// Resolves the resource id to text in the device language and forwards everything to the
        /// string overload.
        /// </summary>
        public static void GetString(Activity activity, int requestCode, int descriptionId, int length, bool singleLine, bool forceUppercase, string input = "", bool Nullable = true, Android.Text.InputTypes inputType = Android.Text.InputTypes.ClassText)
        {
            GetString(activity, requestCode, activity.GetString(descriptionId), length, singleLine, forceUppercase, input, Nullable, inputType);
        }

        public static void GetString(Activity activity, int requestCode, string description, int length, bool singleLine, bool forceUppercase, string input = "", bool Nullable = true, Android.Text.InputTypes inputType = Android.Text.InputTypes.ClassText)
        {
            // Here Length is a maximum character count; 0 or less adds no length filter.
            Intent intent = NewIntent(activity, InputType.Text, description, length, input, Nullable);
            intent.PutExtra("SingleLine", singleLine);
            intent.PutExtra("ForceUppercase", forceUppercase);
            // Stored as an int because the extra carries the enum's numeric flags.
            intent.PutExtra("InputTypes", (int)inputType);
            activity.StartActivityForResult(intent, requestCode);
        }

        public static void GetNumber(Activity activity, int requestCode, int descriptionId, int wholeDigits, int decimals, bool allowNegative, string input = "", bool Nullable = true)
        {
            GetNumber(activity, requestCode, activity.GetString(descriptionId), wholeDigits, decimals, allowNegative, input, Nullable);
        }

        public static void GetNumber(Activity activity, int requestCode, string description, int wholeDigits, int decimals, bool allowNegative, string input = "", bool Nullable = true)
        {
            // For numbers Length carries the whole-digit count, read back with Decimals by the
            // numeric filter in OnCreate.
            Intent intent = NewIntent(activity, InputType.Number, description, wholeDigits, input, Nullable);
            intent.PutExtra("Decimals", decimals);
            intent.PutExtra("AllowNegative", allowNegative);
            activity.StartActivityForResult(intent, requestCode);
        }

        private static Intent NewIntent(Activity activity, InputType type, string description, int length, string input, bool allowCancel)
        {
            Intent intent = new Intent(activity, typeof(InputStringActivity));
            intent.PutExtra("Type", (int)type);
            intent.PutExtra("Description", description);
            intent.PutExtra("Length", length);
            intent.PutExtra("Input", input);
            intent.PutExtra("AllowCancel", allowCancel);
            return intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.InputString);

            // An intent without Type falls back to Text.
            type = (InputType)Intent.GetIntExtra("Type", (int)InputType.Text);
            FindViewById<TextView>(Resource.Id.lblInputPrompt).Text = Intent.GetStringExtra("Description");

            txtInput = FindViewById<EditText>(Resource.Id.txtInput);

            if (type == InputType.Number)
            {
                // Numbers get their filter from SetInputFilter; the InputTypes and ForceUppercase
                // extras are ignored on this path, and a missing Length allows 10 whole digits.
                new SetInputFilter().Numeric(txtInput, Intent.GetIntExtra("Length", 10), Intent.GetIntExtra("Decimals", 0), Intent.GetBooleanExtra("AllowNegative", false));
            }
            else
            {
                txtInput.InputType = (Android.Text.InputTypes)Intent.GetIntExtra("InputTypes", (int)Android.Text.InputTypes.ClassText);

                var filters = new List<IInputFilter>();
                // Example: Length 20 keeps at most 20 characters; Length 0 adds no limit.
                if (Intent.GetIntExtra("Length", 0) > 0)
                    filters.Add(new InputFilterLengthFilter(Intent.GetIntExtra("Length", 0)));
                if (Intent.GetBooleanExtra("ForceUppercase", false))
                    filters.Add(new InputFilterAllCaps());
                // SetFilters replaces any filters the layout set, so an empty list leaves the
                // field unfiltered.
                txtInput.SetFilters(filters.ToArray());
            }

            // MultiLine ignores the SingleLine extra; for other types a missing extra means single
            // line.
            txtInput.SetSingleLine(type != InputType.MultiLine && Intent.GetBooleanExtra("SingleLine", true));
            // Set after the filters, so the starting value also passes through the length and
            // uppercase filters.
            txtInput.Text = Intent.GetStringExtra("Input") ?? "";
            // The Done label makes the keyboard key send ImeAction.Done, the only action
            // txtInput_EditorAction acts on.
            txtInput.SetImeActionLabel("Done", ImeAction.Done);
            txtInput.EditorAction += txtInput_EditorAction;

            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
        }

        private void txtInput_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other actions, such as Next, are ignored and the screen stays open.
            if (e.ActionId == ImeAction.Done)
                Continue();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Continue();
        }

        private void Continue()
        {
            // A number must parse, since the callers parse what comes back.
            if (type == InputType.Number && !decimal.TryParse(txtInput.Text, out decimal number))
            {
                // The format takes the prompt text as its argument, naming the field that failed.
                Toast.MakeText(this, string.Format(GetString(Resource.String.MangoSurveyInvalidNumericMessage), Intent.GetStringExtra("Description")), ToastLength.Short).Show();
                return;
            }

            Intent intent = new Intent();
            // The raw text is returned; the parsed decimal is discarded.
            intent.PutExtra("Input", txtInput.Text);
            SetResult(Result.Ok, intent);
            Finish();
        }

        public override void OnBackPressed()
        {
            // A missing extra allows cancelling; when cancelling is not allowed Back does nothing,
            // so Continue is the only way out.
            if (Intent.GetBooleanExtra("AllowCancel", true))
            {
                SetResult(Result.Canceled);
                base.OnBackPressed();
            }
        }
    }
}
