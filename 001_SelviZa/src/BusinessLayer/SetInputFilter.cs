/*
 * Configures EditText fields: it installs one of the InputFilters masks, sets the keyboard input
 * type and subscribes an after-change handler that tidies the text the filter let through. For
 * numeric fields the handler normalises the minus sign and clamps the value to optional bounds.
 * For time fields it re-inserts the colon after the hour. The bounds and the reentrancy flag live
 * on the instance, so each Numeric call replaces the bounds for every field this instance serves.
 */
using System;
using Android.Text;
using Android.Widget;
using Java.Lang;
using Console = System.Console;


namespace SelviZa.BusinessLayer
{
    public class SetInputFilter
    {
        /// <summary>
        /// Set while a handler rewrites the text, because assigning editText.Text raises
        /// AfterTextChanged again; the nested call then returns at once.
        /// </summary>
        private bool inAfterTextChanged = false;
        decimal? maxValue = null;
        decimal? minValue = null;

        public void Numeric(EditText editText, int maxWholeLength, int maxDecimalLength, decimal maxValue, decimal minValue)
        {
            // Negative input is allowed exactly when the minimum is below zero.
            Init(editText, maxWholeLength, maxDecimalLength, maxValue, minValue, (minValue < 0));
        }

        public void Numeric(EditText editText, int maxWholeLength, int maxDecimalLength, bool allowNegative = false)
        {
            Init(editText, maxWholeLength, maxDecimalLength, null, null, allowNegative);
        }

        public void Text(SelviZaActivity activity, EditText editText, string mask, int maxLenght = 0) 
        {
            // Passing 0 as the length makes the mask's own length the maximum.
            editText.SetFilters(new IInputFilter[] { new InputFilters.InputFilterCharacterMask(activity, mask, 0) });
            editText.AfterTextChanged += AfterTextChangedMasked;
            editText.InputType = (mask.Length > 0 ? InputTypes.TextFlagNoSuggestions : InputTypes.ClassText);
            editText.SetRawInputType(InputTypes.TextFlagCapCharacters);
        }
        public void Time(SelviZaActivity activity, EditText editText)
        {
            editText.SetFilters(new IInputFilter[] { new InputFilters.InputFilterTimeMask(activity)});
            editText.AfterTextChanged += AfterTimeTextChanged;
            editText.InputType = InputTypes.ClassText;
            editText.SetRawInputType(InputTypes.ClassNumber | InputTypes.DatetimeVariationTime);
        }

        private void AfterTextChangedMasked(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
        }
        private void Init(EditText editText, int maxWholeLength, int maxDecimalLength, decimal? maxValue, decimal? minValue, bool allowNegative)
        {
            this.maxValue = maxValue;
            this.minValue = minValue;

            editText.SetFilters(new IInputFilter[] { new InputFilters.InputFilterNumericMask(maxWholeLength, maxDecimalLength, allowNegative) });
            // Removing the handler before adding it keeps a single subscription when Init runs
            // again on the same field.
            editText.AfterTextChanged -= AfterTextChanged;
            editText.AfterTextChanged += AfterTextChanged;
            editText.InputType = InputTypes.TextFlagNoSuggestions;
            editText.SetRawInputType(InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned);
        }

        private void AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            if (inAfterTextChanged)
                return;
            
            inAfterTextChanged = true;

            EditText editText = (EditText)sender;

            //find out how many negative signs there are in the text
            bool isPos = editText.Text.IndexOf('-') == -1;

            int pos = editText.SelectionStart;
            // Two or more minus signs (first and last positions differ) make the value positive
            // and move the cursor back two places, or to 0. Typing a second minus on "-5" gives
            // "5", so the minus key toggles the sign.
            if (editText.Text.IndexOf('-') != editText.Text.LastIndexOf('-'))
            {
                isPos = true;
                pos -= ((pos > 1) ? 2 : pos);
            }

            // A single minus anywhere is moved to the front, so "5-" becomes "-5".
            string text = (isPos ? "" : "-") + editText.Text.Replace("-", "");

            decimal val = 0;

            try
            {
                // Text that does not parse, such as a lone "-", a lone "." or an empty field,
                // leaves val at 0 and is written back with only the sign handling applied.
                val = Convert.ToDecimal(text);
            }
            catch (System.Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
            if (maxValue != null)
            {
                // A value above the maximum is replaced by the maximum's decimal ToString text;
                // with a maximum of 100, typing "150" leaves "100".
                if (val > maxValue)
                    text = maxValue.ToString();
            }
            if (minValue != null)
            {
                // The minimum is checked last, so if the bounds overlap it wins for a negative
                // value. Only a negative value is raised to it, as more keys only lower it; a value
                // from 0 up (or an empty field) can still be typed up into range.
                if (val < minValue && val < 0)
                    text = minValue.ToString();
            }

            editText.Text = text;

            // The cursor is clamped because clamping the value can shorten the text.
            if (pos > editText.Text.Length)
                pos = editText.Text.Length;

            editText.SetSelection(pos, pos);

            inAfterTextChanged = false;
        }

        private void AfterTimeTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            if (inAfterTextChanged)
                return;

            inAfterTextChanged = true;

            EditText editText = (EditText)sender;

            int pos = editText.SelectionStart;

            // Once the field holds two or more characters, colons are stripped and one is put back
            // after the first two, so "123" becomes "12:3"; shorter text is left alone.
            if (editText.Text.Length >= 2)
            {
                string text = editText.Text.Replace(":", "");

                if (text.Length > 1)
                    editText.Text = text.Substring(0, 2) + ":" + ((text.Length > 2) ? text.Substring(2) : "");
                else
                    editText.Text = text;
            }

            if (pos > editText.Text.Length)
                pos = editText.Text.Length;

            editText.SetSelection(pos, pos);

            inAfterTextChanged = false;
        }
       
    }
}
