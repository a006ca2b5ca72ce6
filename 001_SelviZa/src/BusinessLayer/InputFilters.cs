/*
 * Provides Android input filters that accept or reject each edit to a text field before it is
 * applied. There are three: a numeric mask that limits whole and decimal digit counts, a character
 * mask driven by a pattern string, and a time mask of at most five characters shaped as two
 * digits, a colon and two digits. Each FilterFormatted builds the text the field would hold after
 * the edit (the destination up to dstart, the inserted source, the destination from dend) and
 * checks that. Returning null lets the edit through, returning empty text drops the insertion, and
 * returning the replaced slice of the destination leaves the field unchanged. The character and
 * time masks show a Toast when they reject a character.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util;
using System;
using System.Text.RegularExpressions;

using SelviZa.BusinessLayer;

namespace SelviZa.BusinessLayer
{
    public class InputFilters
    {
        public InputFilters()
        {
        }

        public class InputFilterNumericMask : Java.Lang.Object, IInputFilter
        {
            private int maxWholeLength;
            private int maxDecimalLength;
            /// <summary>
            /// Whole digits plus decimal digits plus one for the dot when decimals are allowed;
            /// Init recomputes it.
            /// </summary>
            private int totalMaxLength;
            private bool allowNegative;

            public InputFilterNumericMask(int maxWholeLength)
            {
                Init(maxWholeLength, 0, false);
            }

            public InputFilterNumericMask(int maxWholeLength, int maxDecimalLength)
            {
                Init(maxWholeLength, maxDecimalLength, false);
            }

            public InputFilterNumericMask(int maxWholeLength, int maxDecimalLength, bool allowNegative)
            {
                Init(maxWholeLength, maxDecimalLength, allowNegative);
            }

            private void Init(int maxWholeLength, int maxDecimalLength, bool allowNegative)
            {
                this.maxWholeLength = maxWholeLength;
                this.maxDecimalLength = maxDecimalLength;
                this.allowNegative = allowNegative;

                // Example: 5 whole and 2 decimal digits give 5 + 2 + 1 = 8; with 0 decimals no dot
                // is counted, so the total equals the whole length.
                totalMaxLength = maxWholeLength + maxDecimalLength + (maxDecimalLength > 0 ? 1 : 0);
            }

            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
            {
                // oldVal is the slice the edit replaces; returning it cancels the edit, because
                // the field then keeps its current text.
                string oldVal = dest.ToString().Substring(dstart, dend - dstart);

                string sText = dest.ToString().Substring(0, dstart) + source.ToString() + dest.ToString().Substring(dend);

                // With negatives disallowed, any resulting text that contains a minus is dropped,
                // wherever the minus would land.
                if (!allowNegative && sText.IndexOf('-') > -1)
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)"";
                }

                // A lone minus is accepted before any digit or length check. When
                // SetInputFilter.Numeric installs this filter, its after-change handler then moves
                // the sign to the front or, for a second minus, removes both.
                if (source.ToString() == "-")
                {
                    return null;
                }

                // The first and last dot positions differ only when the text would hold two or
                // more dots, so a second dot is dropped.
                if (sText.IndexOf('.') != sText.LastIndexOf('.'))
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)"";
                }

                // A single dot is accepted only when decimals are allowed; otherwise the field
                // stays unchanged.
                if (source.ToString() == ".")
                {
                    if (maxDecimalLength > 0 && sText.IndexOf('.') == sText.LastIndexOf('.'))
                    {
                        return null;
                    }
                    else
                    {
                        return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                    }
                }

                // The inserted text must be all digits once minus, dot and comma are stripped. An
                // empty source, as in a deletion, fails the pattern and returns empty text, which
                // is what a deletion inserts anyway, so deletions go through.
                if (!Regex.IsMatch(source.ToString().Replace("-", "").Replace(".", "").Replace(",", ""), "^\\d+(\\.\\d+)?$"))
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)"";
                }

                // This overall length counts any minus sign as well as the dot.
                if (sText.Length > totalMaxLength)
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                }

                string dVal = sText;
                string rVal = "";

                // Splits at the dot into the whole part dVal and the decimal part rVal; a dot at
                // index 0 is not split, so the whole text counts as the whole part.
                if (sText.IndexOf('.') > 0)
                {
                    dVal = sText.Substring(0, sText.IndexOf('.'));
                    rVal = sText.Substring(sText.IndexOf('.') + 1);
                }

                // Example with 3 whole and 2 decimal digits: "123.45" passes, while typing a third
                // decimal gives rVal "456" and the field keeps "123.45".
                if (dVal.Length > maxWholeLength || rVal.Length > maxDecimalLength)
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                }

                return null;
            }

            /// <summary>
            /// Re-runs Init with the current decimal and sign settings, so totalMaxLength follows
            /// the new whole length.
            /// </summary>
            public void UpdateMaxWholeLength(int maxWholeLength)
            {
                Init(maxWholeLength, maxDecimalLength, allowNegative);
            }
        }

        /// <summary>
        /// Checks each typed character against one character of the mask. 9 and Y need a digit, X
        /// needs a letter, A takes anything, and M and D limit digit ranges, also in pairs. Any
        /// other mask character places no limit.
        /// </summary>
        public class InputFilterCharacterMask : Java.Lang.Object, IInputFilter
        {
            private string inputMask = "";
            private int maximumLength = 0;
            private SelviZaActivity activity;

            public InputFilterCharacterMask(SelviZaActivity activity, string mask, int maxLength = 0)
            {
                // The mask is trimmed, so leading or trailing spaces do not count as positions.
                inputMask = mask.Trim();
                maximumLength = maxLength;
                this.activity = activity;

                // With no explicit maximum the mask length becomes the limit; mask "99X" allows
                // three characters.
                if (maxLength == 0 && inputMask.Length > 0)
                    maximumLength = inputMask.Length;
            }

            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
            {
                string oldVal = null;

                string newVal = dest.ToString().Substring(0, dstart) + source.ToString() + dest.ToString().Substring(dend);

                // Text that would be too long is dropped silently, with no Toast.
                if (newVal.Length > maximumLength)
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)"";
                }

                string newChar = source.ToString();

                // An empty source, as in a deletion, skips every check and is accepted.
                if (newChar.Length > 0)
                {
                    string thisMask = "";
                    string previousMask = "";

                    // The mask character used is the one at the last position of the new text,
                    // which fits typing at the end. Past the end of the mask (a max length beyond
                    // it) any character passes.
                    if (newVal.Length > 0 && newVal.Length <= inputMask.Length)
                        thisMask = inputMask[(newVal.Length - 1)].ToString();

                    if (newVal.Length > 1 && newVal.Length <= inputMask.Length)
                        previousMask = inputMask[(newVal.Length - 2)].ToString();

                    switch (thisMask)
                    {
                        case "9":
                        case "Y":
                            // For 9 and Y only the first inserted character has to be a digit.
                            if ((newChar.Length > 0 && !char.IsDigit(newChar, 0)))
                            {
                                oldVal = "";
                                Android.Widget.Toast.MakeText(activity, activity.GetString(Resource.String.MustEqualNumericCharacter, activity.GetString(Resource.String.AnyCharacter)), ToastLength.Short).Show();
                            }
                            break;

                        case "A":

                            break;

                        case "X":

                            if (!char.IsLetter(newChar[0]))
                            {
                                oldVal = "";
                                Android.Widget.Toast.MakeText(activity, activity.GetString(Resource.String.MustEqualNumericCharacter, activity.GetString(Resource.String.AlphaCharacter)), ToastLength.Short).Show();
                            }
                            break;

                        // When the previous position is also M, a 1 there forbids anything above 2
                        // in this position ("1" then "3" is rejected), and after any other
                        // character nothing is checked. An M that is not preceded by M takes only
                        // "0" or "1".
                        case "M":

                            if (previousMask.Length > 0 && previousMask == "M")
                            {
                                string previousMask1Char = newVal[(newVal.Length - 2)].ToString();

                                if ((previousMask1Char == "1" && newChar[0] > '2'))
                                {
                                    oldVal = "";
                                    Android.Widget.Toast.MakeText(activity, activity.GetString(Resource.String.MustEqualNumericCharacter, activity.GetString(Resource.String.Range0_1)), ToastLength.Short).Show();
                                }
                            }
                            else if (!(newChar == "0" || newChar == "1"))
                            {
                                oldVal = "";
                                Android.Widget.Toast.MakeText(activity, activity.GetString(Resource.String.MustEqualNumericCharacter, activity.GetString(Resource.String.Range0_1)), ToastLength.Short).Show();
                            }

                            break;

                        // D follows the same pattern with 3 and 1: after a 3 the next D character
                        // may not exceed 1, and a D that is not preceded by D takes 0 to 3.
                        case "D":

                            if (previousMask.Length > 0 && previousMask == "D")
                            {
                                string previousMask1Char = newVal[(newVal.Length - 2)].ToString();

                                if ((previousMask1Char == "3" && newChar[0] > '1'))
                                {
                                    oldVal = "";
                                    Android.Widget.Toast.MakeText(activity, activity.GetString(Resource.String.MustEqualNumericCharacter, activity.GetString(Resource.String.Range0_3)), ToastLength.Short).Show();
                                }
                            }
                            else if (!(newChar[0] >= '0' && newChar[0] <= '3'))
                            {
                                oldVal = "";
                                Android.Widget.Toast.MakeText(activity, activity.GetString(Resource.String.MustEqualNumericCharacter, activity.GetString(Resource.String.Range0_3)), ToastLength.Short).Show();
                            }
                            break;

                    }
                }

                // oldVal stays null, accepting the edit, unless a failed check set it to empty
                // text.
                return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
            }
        }

        /// <summary>
        /// Checks each typed character by the index it is inserted at (dstart), not by the text
        /// length, and keeps the field to at most five characters.
        /// </summary>
        public class InputFilterTimeMask : Java.Lang.Object, IInputFilter
        {
            SelviZaActivity activity;

            public InputFilterTimeMask(SelviZaActivity activity)
            {
                this.activity = activity;
            }

            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
            {
                string oldVal = null;

                string newVal = dest.ToString().Substring(0, dstart) + source.ToString() + dest.ToString().Substring(dend);

                if (newVal.Length > 5)
                {
                    return (Java.Lang.ICharSequence)(Java.Lang.Object)"";
                }

                string newChar = source.ToString();

                if (newChar.Length > 0)
                {
                    if (dstart == 0)
                    {
                        // The first hour digit must be 0 to 2.
                        if (newChar[0] < '0' || newChar[0] > '2')
                        {
                            oldVal = "";
                            Android.Widget.Toast.MakeText(activity, string.Format(activity.GetString(Resource.String.HourMustBetween), 0, 2), ToastLength.Short).Show();

                            return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                        }
                    }

                    // The second hour digit depends on the first: after 1 it must be a digit,
                    // after 2 only 0 to 3, and after 0 it is not checked; so "23" passes and "24"
                    // is rejected.
                    if (dstart == 1 &&  newVal[0] == '1')
                    {
                        if (newChar[0] < '0' || newChar[0] > '9')
                        {
                            oldVal = "";
                            Android.Widget.Toast.MakeText(activity, string.Format(activity.GetString(Resource.String.HourMustBetween), 0, 9), ToastLength.Short).Show();

                            return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                        }
                    }

                    if (dstart == 1 && newVal[0] == '2')
                    {
                        if (newChar[0] < '0' || newChar[0] > '3')
                        {
                            oldVal = "";
                            Android.Widget.Toast.MakeText(activity, string.Format(activity.GetString(Resource.String.HourMustBetween), 0, 3), ToastLength.Short).Show();

                            return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                        }
                    }

                    // At index 2 anything other than a colon is replaced with a colon rather than
                    // rejected.
                    if (dstart == 2)
                    {
                        if (newChar[0] != ':')
                        {
                             oldVal = ":";
                        }
                    }
                    
                    // The first minute digit must be 0 to 5 and the second 0 to 9, so "23:59" is
                    // the largest time accepted.
                    if (dstart == 3)
                    {
                        if (newChar[0] < '0' || newChar[0] > '5')
                        {
                            oldVal = "";
                            Android.Widget.Toast.MakeText(activity, string.Format(activity.GetString(Resource.String.MinuteMustBetween), 0, 5), ToastLength.Short).Show();

                            return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
                        }
                    }

                    if (dstart == 4)
                    {
                        if (newChar[0] < '0' || newChar[0] > '9')
                        {
                            oldVal = "";
                            Android.Widget.Toast.MakeText(activity, string.Format(activity.GetString(Resource.String.MinuteMustBetween), 0, 9), ToastLength.Short).Show();
                        }
                    }
                }

                return (Java.Lang.ICharSequence)(Java.Lang.Object)oldVal;
            }
        }
    }
}
