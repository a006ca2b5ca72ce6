/*
 * Lets the user pick a search field from a spinner, type or pick a suggested value, and hand the
 * search to RouteInputActivity, started for a result. The spinner choice sets the suggestion
 * adapter's field and the text box's keyboard type. The OK button, the keyboard's Done key and a
 * suggestion click all start RouteInputActivity with the field and text; a suggestion click for
 * name, account or phone also sends the chosen stop's ID. The OK button's Enabled flag stops a
 * second launch until OnActivityResult turns it back on. While the screen is open, RMLiveService
 * is paused if present, and Finish resumes it only if that pause succeeded.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.Adapter;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using System;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/OffRouteSearchActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OffRouteSearchActivity : SelviZaActivity
    {
        ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Holds the ID of the button pressed on the previous screen; -1 when no "SearchType" extra
        /// was sent, which falls to the default title with no preselected field.
        /// </summary>
        private int searchType = -1;
        private AutoCompleteTextView txtSearch;
        /// <summary>
        /// True only when Pause() was called and returned true; Finish reads it to decide whether
        /// Resume() is owed.
        /// </summary>
        private bool pauseSucceeded = false;
        private Spinner spnSubType;
        private OffRouteSearchAdapter searchAdapter;
        /// <summary>
        /// Maps spinner positions to OffRouteSearchField values; spnSubType_ItemSelected reads the
        /// field at the selected position from it.
        /// </summary>
        private EnumAdapter<OffRouteSearchField> subTypeAdapter;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OffRouteSearchActivity);

            searchType = Intent.GetIntExtra("SearchType", -1);
            FindViewById<ImageButton>(Resource.Id.btnOSAOK).Click += new EventHandler(btnSearch_Click);
            txtSearch = FindViewById<AutoCompleteTextView>(Resource.Id.txtOSASearchText);
            // Only a starting value: the spinner handler replaces or adds to this each time a
            // field is selected.
            txtSearch.InputType = InputTypes.TextFlagAutoComplete;
            
            subTypeAdapter = new EnumAdapter<OffRouteSearchField>(this);
            spnSubType = FindViewById<Spinner>(Resource.Id.spnType);
            spnSubType.Adapter = subTypeAdapter;
            spnSubType.ItemSelected += spnSubType_ItemSelected;

            searchAdapter = new OffRouteSearchAdapter(this);
            txtSearch.Adapter = searchAdapter;

            #region This is to change the text and the search type depending on which button you chose from the previous screen
            // The selected position becomes the search field through subTypeAdapter, so 0, 1, 2
            // and 5 pick fields by their place in that adapter, not by enum value.
            switch (searchType)
            {
                case Resource.Id.btnName:
                    Title = GetString(Resource.String.OffrouteSearchActivityFor, GetString(Resource.String.ctName));
                    spnSubType.SetSelection(0);
                    break;
                case Resource.Id.btnAccount:
                    Title = GetString(Resource.String.OffrouteSearchActivityFor, GetString(Resource.String.ctAcctKey));
                    spnSubType.SetSelection(1);
                    break;
                case Resource.Id.btnCityAddress:
                    Title = GetString(Resource.String.OffrouteSearchActivityFor, GetString(Resource.String.ctAddress));
                    spnSubType.SetSelection(2);
                    break;
                case Resource.Id.btnPhone:
                    Title = GetString(Resource.String.OffrouteSearchActivityFor, GetString(Resource.String.ctPhone));
                    spnSubType.SetSelection(5);
                    break;
                default:
                    Title = GetString(Resource.String.OffrouteSearchActivityFor);
                    break;
            }
            #endregion

            // Done is labelled with the search title and handled by txtSearch_EditorAction like
            // the OK button.
            txtSearch.SetImeActionLabel(Resources.GetString(Resource.String.SearchActionBarTitle), ImeAction.Done);
            txtSearch.EditorAction += new EventHandler<TextView.EditorActionEventArgs>(txtSearch_EditorAction);
            txtSearch.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(txtSearch_ItemClick);

            // With no service this stays false, so Finish will not try to resume anything.
            pauseSucceeded = SelviZa.Utilities.MangoServices.Current.RMLiveService != null ?
                                SelviZa.Utilities.MangoServices.Current.RMLiveService.Pause() : false;
        }

        /// <summary>
        /// Points the suggestion adapter at the chosen field and clears the text, since text typed
        /// for one field does not apply to another.
        /// </summary>
        void spnSubType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            searchAdapter.Type = subTypeAdapter[e.Position];
            txtSearch.Text = "";

            switch (searchAdapter.Type)
            {
                case OffRouteSearchField.AccountNumber:
                    // With additional account numbers off, the number class is added to the
                    // current input flags; with them on, the input type is replaced by plain text.
                    if (!DataAccess.BranchSettings.UseAdditionalAccountNumber)
                        txtSearch.InputType |= InputTypes.ClassNumber;
                    else
                        txtSearch.InputType = InputTypes.ClassText;
                    break;
                case OffRouteSearchField.Phone:
                    // Adds the phone and number classes to the flags already set instead of
                    // replacing them.
                    txtSearch.InputType |= InputTypes.ClassPhone | InputTypes.ClassNumber;
                    break;
                default:
                    txtSearch.InputType = InputTypes.ClassText;
                    break;
            }
        }

        /// <summary>
        /// Resumes RMLiveService only if this screen paused it; if the service has gone since, it
        /// only logs, and only when the RMLive module is on.
        /// </summary>
        public override void Finish()
        {
            if (pauseSucceeded)
            {
                if (SelviZa.Utilities.MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(LoggingType.CommunicationSend, "OffRouteSearchActivity - Inside - Finish()");
                    SelviZa.Utilities.MangoServices.Current.RMLiveService.Resume();
                }
                else
                {
                    if (DataAccess.HandheldClassSettings.RMLiveModule)
                        logging.Debug(LoggingType.CommunicationSend, "OffRouteSearchActivity - ***POTENTIAL ISSUE*** - Finish()");
                }
            }

            base.Finish();
        }


        /// <summary>
        /// Fills the box with the suggestion's text, then starts RouteInputActivity as
        /// btnSearch_Click does, guarded by the same Enabled check.
        /// </summary>
        void txtSearch_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            txtSearch.Text = searchAdapter.GetItemText(e.Position);

            if (FindViewById<ImageButton>(Resource.Id.btnOSAOK).Enabled)
            {
                FindViewById<ImageButton>(Resource.Id.btnOSAOK).Enabled = false;
                
                Intent intent = new Intent(this, typeof(RouteInputActivity));
                intent.PutExtra("SearchType", (int)searchAdapter.Type);
                intent.PutExtra("SearchText", txtSearch.Text);

                // Only name, account and phone searches send the stop ID of the picked suggestion;
                // other fields send just the type and text.
                switch (searchAdapter.Type)
                {
                    case OffRouteSearchField.Name:
                    case OffRouteSearchField.AccountNumber:
                    case OffRouteSearchField.Phone:
                        intent.PutExtra("CustomerStopID", searchAdapter[e.Position].ID);
                        break;
                }

                // The OK button's ID is the request code that OnActivityResult matches.
                StartActivityForResult(intent, Resource.Id.btnOSAOK);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Focus and an always-visible keyboard are set again on every resume, including the
            // return from RouteInputActivity.
            txtSearch.RequestFocus();
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }


        void txtSearch_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other editor actions stay unhandled so the widget's default handling still runs.
            e.Handled = false;
            if (e.ActionId == ImeAction.Done)
            {
                e.Handled = true;
                btnSearch_Click(sender, null);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A disabled button means a search is already open; it is disabled before the launch
            // so repeated taps start one activity.
            if (FindViewById<ImageButton>(Resource.Id.btnOSAOK).Enabled)
            {
                FindViewById<ImageButton>(Resource.Id.btnOSAOK).Enabled = false;

                Intent intent = new Intent(this, typeof(RouteInputActivity));
                intent.PutExtra("SearchType", (int)searchAdapter.Type);
                intent.PutExtra("SearchText",txtSearch.Text);

                StartActivityForResult(intent, Resource.Id.btnOSAOK);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == Resource.Id.btnOSAOK)
            {
                // Re-enabled for any result with this request code, so a cancelled
                // RouteInputActivity leaves the screen ready for another search.
                FindViewById<ImageButton>(Resource.Id.btnOSAOK).Enabled = true;

                if (resultCode == Result.Ok)
                {
                    if (data != null)
                    {
                        Intent intent = new Intent();
                        // Passes the chosen stop's ID back to the caller; 0 when
                        // RouteInputActivity sent no such extra.
                        intent.PutExtra("CustomerStopID", data.GetLongExtra("CustomerStopID", 0));
                        SetResult(Result.Ok, intent);
                    }
                    else
                        SetResult(Result.Ok);

                    // Closing here also runs the RMLiveService resume in Finish.
                    Finish();
                }
            }
        }

        
    }
}
