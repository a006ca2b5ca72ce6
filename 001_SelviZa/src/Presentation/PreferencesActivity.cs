using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using SelviZa.Common.DataLayer;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The locale of Preferences.xml: the spinner lists the specific cultures, Continue saves the
    /// chosen one, applies it and returns Ok, on which the main menu recreates itself.
    /// </summary>
    [Activity(Label = "@string/PreferencesActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.PreferencesActivity)]
    public class PreferencesActivity : SelviZaActivity
    {
        private Spinner spnLocale;
        private List<CultureInfo> locales;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Preferences);

            locales = CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(d => d.Name).ToList();

            spnLocale = FindViewById<Spinner>(Resource.Id.spnLocale);
            spnLocale.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, locales.Select(d => d.Name + " - " + d.DisplayName).ToList());
            spnLocale.SetSelection(Math.Max(0, locales.FindIndex(d => d.Name == Preferences.Current.Locale)));

            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Preferences.Current.Locale = locales[spnLocale.SelectedItemPosition].Name;

            // Loading the saved file sets this thread's culture to the new locale.
            if (Preferences.Save())
                Preferences.Load();

            SetResult(Result.Ok);
            Finish();
        }
    }
}
