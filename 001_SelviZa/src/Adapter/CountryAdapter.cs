/*
 * Lists each country that the platform's locales know about once, sorted by two-letter code, as
 * rows of "code - country name". The code shown is either the two-letter or the three-letter form.
 * GetItemPositiion maps a code back to a row index so that callers can preselect a country, and
 * its binary search relies on the sort order set in the constructor.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.Util;

namespace SelviZa.Adapter
{
    public class CountryAdapter : BaseAdapter<Locale>
    {
        Locale[] locales;
        private Activity activity;
        private bool showThreeDigitCode;

        public CountryAdapter(Activity context, bool showThreeDigitCode = false)
        {
            activity = context;
            this.showThreeDigitCode = showThreeDigitCode;

            Locale[] ls = Locale.GetAvailableLocales();
            if(ls != null && ls.Any())
            {
                // Only locales with a two-letter country code are kept. GroupBy keeps the first
                // locale for each country, so several language variants of one country collapse to
                // a single row. The binary search below depends on the sort by Country.
                locales = ls.Where(d => d.Country.Trim().Length == 2).GroupBy(d => d.Country).Select(d => d.First()).OrderBy(d => d.Country).ToArray();
            }
        }
        public override Locale this[int position] => locales[position];

        public override int Count => locales.Length;

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = activity.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            // With showThreeDigitCode set, a row reads like "DEU - Germany"; otherwise it reads
            // "DE - Germany". DisplayCountry is given in the device's default locale.
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = (showThreeDigitCode ? locales[position].ISO3Country : locales[position].Country) + " - " + locales[position].DisplayCountry;
            return view;
        }

        /// <summary>
        /// Binary search over the sorted array. Returns -1 when there is no match. With
        /// showThreeDigitCode set, the three-letter codes are searched one by one, because the
        /// array is sorted by the two-letter code.
        /// </summary>
        public int GetItemPositiion(string countryCode)
        {
            int position = -1;
            if(locales != null && locales.Any())
            {
                int lowestSearchIndex = 0;
                int highestSearchIndex = locales.Length - 1;
                if (showThreeDigitCode)
                    return Array.FindIndex(locales, d => String.Compare(d.ISO3Country, countryCode) == 0);

                while (lowestSearchIndex <= highestSearchIndex)
                {
                    // Example with 5 locales and the code at index 3: the middle index 2 compares
                    // lower, so the low bound becomes 3. The middle index 3 then matches, and
                    // position 3 is returned.
                    var middleIndex = (lowestSearchIndex + highestSearchIndex) / 2;
                    var result = String.Compare(showThreeDigitCode ? locales[middleIndex].ISO3Country : locales[middleIndex].Country, countryCode);
                    if (result > 0)
                    {
                        highestSearchIndex = middleIndex - 1;
                    }
                    else if (result < 0)
                    {
                        lowestSearchIndex = middleIndex + 1;
                    }
                    else
                    {
                        position = middleIndex;
                        break;
                    }
                }
            }    
           
            return position;
        }

    }
}
