/*
 * Classifies card numbers and validates them against the CreditCardTypeAttribute placed on each
 * CreditCardTypes enum field. GetTypeAttributes reads that attribute through reflection, and every
 * other method builds on it. GetCreditCardType matches number prefixes, and the description and
 * length getters fall back to defaults when a value carries no attribute. ValidateCardInfo
 * combines these checks with the accepted types in DataAccess.HandheldClassSettings and an
 * optional expiration date. It shows at most one alert on the activity's UI thread and returns
 * whether every check passed.
 */
using Android.App;
using Android.Content;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using System;
using System.Linq;

namespace SelviZa.Utilities
{
    public static class CreditCardUtility
    {
        public static CreditCardTypes GetCreditCardType(string cardNumber)
        {
            CreditCardTypes cardType = CreditCardTypes.None;

            Array types = Enum.GetValues(typeof(CreditCardTypes));
            // Types are tried in Enum.GetValues order and the first one with a matching prefix
            // wins. So if an earlier type lists "3" and a later one lists "34", a number starting
            // with 34 gets the earlier type.
            foreach (CreditCardTypes type in types)
            {
                CreditCardTypeAttribute typeAttributes = GetTypeAttributes(type);
                if (typeAttributes != null)
                {
                    if (typeAttributes.Identifiers.Any(d => cardNumber.StartsWith(d)))
                    {
                        cardType = type;
                        break;
                    }
                }

            }

            return cardType;
        }

        private static CreditCardTypeAttribute GetTypeAttributes(CreditCardTypes type)
        {
            CreditCardTypeAttribute typeAttributes = null;

            // The field is looked up by the value's name. A combined flags value or an undefined
            // number has no field of that name, so this returns null and callers use their
            // defaults.
            System.Reflection.FieldInfo field = typeof(CreditCardTypes).GetField(type.ToString());
            if (field != null)
            {
                // Inherited attributes are not searched. If several attributes are present, only
                // the first is used.
                CreditCardTypeAttribute[] attributes = (CreditCardTypeAttribute[])field.GetCustomAttributes(typeof(CreditCardTypeAttribute), false);
                if ((attributes != null) && (attributes.Length > 0))
                {
                    typeAttributes = attributes[0];
                }
            }

            return typeAttributes;
        }

        public static string GetCardDescription(CreditCardTypes type)
        {
            string description = string.Empty;

            CreditCardTypeAttribute typeAttributes = GetTypeAttributes(type);
            if (typeAttributes != null)
            {
                description = typeAttributes.Description.Trim();
            }

            return description;
        }

        public static int GetCardNumberLength(CreditCardTypes type)
        {
            // Stays at 16 for any value without an attribute, such as a combined flags value.
            int length = 16;

            CreditCardTypeAttribute typeAttributes = GetTypeAttributes(type);
            if (typeAttributes != null)
            {
                length = typeAttributes.CardNumberLength;
            }

            return length;
        }

        public static int GetCVVLength(CreditCardTypes type)
        {
            // Stays at 3 for any value without an attribute.
            int length = 3;

            CreditCardTypeAttribute typeAttributes = GetTypeAttributes(type);
            if (typeAttributes != null)
            {
                length = typeAttributes.CVVLength;
            }

            return length;
        }

        public static bool ValidateCardInfo(Activity activity, string cardNumber, DateTime? expirationDate = null)
        {
            // A null cardNumber throws here. An empty or whitespace-only number skips the type
            // checks entirely, leaving success true.
            cardNumber = cardNumber.Trim();
            bool success = true;

            if(!string.IsNullOrWhiteSpace(cardNumber))
            {
                CreditCardTypes cardType = GetCreditCardType(cardNumber);
                if (cardType == CreditCardTypes.None)
                {
                    // An unmatched number may still be a partly typed one. It counts as incomplete
                    // rather than unknown when it is a strict prefix of a longer identifier. For
                    // example, with an identifier "6011" and input "60", no type matches, but
                    // "6011" starts with "60" and 4 > 2, so no alert is shown and success stays
                    // true.
                    bool startsWithIdentifier = false;
                    int length = cardNumber.Length;
                    Array types = Enum.GetValues(typeof(CreditCardTypes));
                    foreach (CreditCardTypes type in types)
                    {
                        CreditCardTypeAttribute typeAttributes = GetTypeAttributes(type);
                        if (typeAttributes != null)
                        {
                            if (typeAttributes.Identifiers.Any())
                            {
                                if (typeAttributes.Identifiers.Any(d => d.StartsWith(cardNumber) && d.Length > length))
                                {
                                    startsWithIdentifier = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!startsWithIdentifier)
                    {
                        // The dialog is queued on the UI thread, so this method can run off it. It
                        // returns false at once rather than waiting for the alert to be dismissed.
                        activity.RunOnUiThread(new Action(() =>
                        {
                            Dialog dialog = new AlertDialog.Builder(activity).SetTitle(Resource.String.creditCardNotRecognizedTitle)
                            .SetMessage(Resource.String.creditCardNotRecognizedMessage)
                            .SetPositiveButton(Resource.String.dismissButtonText, (alertDialogSender, alertDialogEventArgs) =>
                            {

                            })
                            .Create();
                            dialog.Show();
                        }));
                        
                        success = false;
                    }
                }
                else
                {
                    // HasFlag tests this single type against the set of accepted card types.
                    if (!DataAccess.HandheldClassSettings.AcceptedCreditCardTypes.HasFlag(cardType))
                    {
                        activity.RunOnUiThread(new Action(() =>
                        {
                            Dialog dialog = new AlertDialog.Builder(activity).SetTitle(Resource.String.creditCardNotAcceptedTitle)
                            .SetMessage(string.Format(activity.GetString(Resource.String.creditCardNotAcceptedMessage), GetCardDescription(cardType)))
                            .SetPositiveButton(Resource.String.dismissButtonText, (alertDialogSender, alertDialogEventArgs) =>
                            {

                            })
                            .Create();
                            dialog.Show();
                        }));

                        success = false;
                    }
                }
            }
             
            // Expiry is checked only after the card checks pass, so a single call never raises two
            // alerts.
            if (success && expirationDate.HasValue)
            {
                // The date is compared with today's midnight, so a date of today still passes.
                if (expirationDate.Value < DateTime.Today)
                {
                    activity.RunOnUiThread(new Action(() =>
                    {
                        Dialog dialog = new AlertDialog.Builder(activity).SetTitle(Resource.String.creditCardExpiredTitle)
                        .SetMessage(string.Format(activity.GetString(Resource.String.creditCardExpiredMessage), expirationDate.Value))
                        .SetPositiveButton(Resource.String.dismissButtonText, (alertDialogSender, alertDialogEventArgs) =>
                        {

                        })
                        .Create();
                        dialog.Show();
                    }));

                    success = false;
                }
            }            

            return success;
        }
    }
}
