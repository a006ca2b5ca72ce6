/*
 * Collects one text field of a new customer per screen and chains these screens into a wizard.
 * OnCreate reads the screen number and customer type ID from the intent. It then sets the label,
 * input limit, keyboard type and prefilled text for that field, and for city, state and ZIP it
 * loads autocomplete suggestions from existing customer stops. Continue stores the entered text
 * into the statically reached QuickEntryNewCustomer.NewCustomer object. It then starts the next
 * screen whose field the customer type enables, or the sales tax screen, or the quick entry screen
 * when the wizard setting is off. Each screen is started for a result, and an Ok result makes it
 * finish with Ok too, so the chain closes back to its starter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using static SelviZa.BusinessLayer.InputFilters;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

using SQLite;

using System.Linq;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Every wizard step is a separate instance of this same activity. The step shown depends only
    /// on the CustomerWizardScreen extra, and the attribute locks the screen to portrait.
    /// </summary>
    [Activity(Label = "@string/NewCustomerStringActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NewCustomerStringActivity : SelviZaActivity {
        /// <summary>
        /// A single input serves every step; its filters, input type and adapter are set per step
        /// in OnCreate.
        /// </summary>
        private AutoCompleteTextView txtString;
        private ImageButton btnContinue;
        /// <summary>
        /// True when the step may not be left empty; it decides whether Continue is enabled with no
        /// text. It starts as true and is recomputed for each step in the switch.
        /// </summary>
        private bool requiredEntry = true;
        /// <summary>
        /// The step this instance shows, read from the intent; btnContinue_Click compares it as an
        /// integer to choose the next step.
        /// </summary>
        private CustomerWizardScreen customerWizardScreen;
        /// <summary>
        /// Stays null when no CustomerTypeID extra was given. In that case every step counts as
        /// required, and Continue under the wizard setting neither stores the text nor moves on.
        /// </summary>
        private CustomerType customerType;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Stays null for steps without suggestions, which leaves the autocomplete adapter
            // unset further down.
            string[] strArray = (string[])null;
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.NewCustomerString);
            this.txtString = this.FindViewById<AutoCompleteTextView>(Resource.Id.txtString);
            // Default input type for text steps; the ZIP, phone-style and email steps replace it
            // inside the switch.
            this.txtString.InputType = InputTypes.TextFlagNoSuggestions;

            // -1 marks a missing extra, so no database lookup is made and customerType stays null.
            long customerTypeId = this.Intent.GetLongExtra("CustomerTypeID", -1L);
            if (customerTypeId > -1L)
            {
                this.customerType = DataAccess.Database.Find<CustomerType>(customerTypeId);
            }

            this.Title = this.GetString(Resource.String.NewCustomerTitle);
            // A missing extra yields 0. Because the Continue logic compares the step as an
            // integer, 0 sits before step 1 in its scan.
            this.customerWizardScreen = (CustomerWizardScreen)this.Intent.GetIntExtra("CustomerWizardScreen", 0);

            // Each case follows the same pattern. It appends the field name to the title, fills
            // the label from the NewCustomerString format, limits the input, sets requiredEntry
            // from the matching NewCustomerWizard level, and prefills the text with what
            // NewCustomer already holds, so a step opened again shows the value stored before.
            switch(this.customerWizardScreen) {
                case CustomerWizardScreen.Name:
                    this.Title = this.Title + this.GetString(Resource.String.Name);
                    // GetString with format arguments takes Java objects, so the localized field
                    // name is wrapped before it is placed into the NewCustomerString format.
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.Name)
						               });
                    // Length limits per field are 40 characters for name, 35 for address, 30 for
                    // city and extra, 3 for state, 20 for contact, 75 for legal name and 254 for
                    // email. Longer input is cut by the filter while typing.
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(40)
					          });
                    // Without a customer type the field is required; otherwise only
                    // InputLevel.Required makes it so, and any other level lets Continue proceed
                    // with empty text.
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardName == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.Name;
                    break;
                case CustomerWizardScreen.Address:
                    this.Title = this.Title + this.GetString(Resource.String.Address);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.Address)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(35)
					          });
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardAddress == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.Address1;
                    break;
                case CustomerWizardScreen.City:
                    this.Title = this.Title + this.GetString(Resource.String.City);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.City)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(30)
					          });
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardCity == InputLevel.Required;
                    // Selecting only City fills just that property of each CustomerStop row.
                    // DISTINCT and ORDER BY give a sorted list of cities already stored, which
                    // becomes the dropdown source.
                    strArray = ((System.Collections.Generic.IEnumerable<CustomerStop>)DataAccess.Database.Query<CustomerStop>("SELECT DISTINCT City FROM CustomerStop ORDER BY City", new object[0])).Select<CustomerStop, string>((System.Func<CustomerStop, string>)(record =>
                    {
                        return record.City;
                    })).ToArray<string>();
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.City;
                    break;
                case CustomerWizardScreen.State:
                    this.Title = this.Title + this.GetString(Resource.String.State);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.State)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(3)
					          });
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardState == InputLevel.Required;
                    // Same suggestion lookup as for City, over the stored states.
                    strArray = ((System.Collections.Generic.IEnumerable<CustomerStop>)DataAccess.Database.Query<CustomerStop>("SELECT DISTINCT State FROM CustomerStop ORDER BY State", new object[0])).Select<CustomerStop, string>((System.Func<CustomerStop, string>)(record =>
                    {
                        return record.State;
                    })).ToArray<string>();
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.State;
                    break;
                case CustomerWizardScreen.ZIP:
                    this.Title = this.Title + this.GetString(Resource.String.ZIP);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.ZIP)
						               });
                    // ZIP takes an InputFilterNumericMask of 9 instead of a length filter, and the
                    // number keyboard is set on the next line.
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
                                new InputFilterNumericMask(9)});
                    this.txtString.InputType = InputTypes.ClassNumber;
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardZipCode == InputLevel.Required;
                    // Same suggestion lookup as for City, over the stored ZIP values.
                    strArray = ((System.Collections.Generic.IEnumerable<CustomerStop>)DataAccess.Database.Query<CustomerStop>("SELECT DISTINCT ZIP FROM CustomerStop ORDER BY ZIP", new object[0])).Select<CustomerStop, string>((System.Func<CustomerStop, string>)(record =>
                    {
                        return record.ZIP;
                    })).ToArray<string>();
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.ZIP;
                    break;
                case CustomerWizardScreen.PhoneNumber:
                    this.Title = this.Title + this.GetString(Resource.String.PhoneNumber);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.PhoneNumber)
						               });
                    // The phone, cell phone, work phone and fax steps share an
                    // InputFilterNumericMask of 16 and the phone keyboard.
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
                        new InputFilterNumericMask(16)});
                    this.txtString.InputType = InputTypes.ClassPhone;
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardPhone == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.Phone;
                    break;
                case CustomerWizardScreen.EmailAddress:
                    this.Title = this.Title + this.GetString(Resource.String.EmailAddress);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.EmailAddress)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(254)
					          });
                    // Replaces the no-suggestions input type set earlier with the email address
                    // variation.
                    this.txtString.InputType = InputTypes.TextVariationEmailAddress;
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardEmailAddress == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.EmailAddress;
                    break;
                case CustomerWizardScreen.CellPhone:
                    this.Title = this.Title + this.GetString(Resource.String.CellPhoneNumber);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.CellPhoneNumber)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
                        new InputFilterNumericMask(16)});
                    this.txtString.InputType = InputTypes.ClassPhone;
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardCellPhone == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.CellPhone;
                    break;
                case CustomerWizardScreen.Contact:
                    this.Title = this.Title + this.GetString(Resource.String.Contact);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.Contact)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(20)
					          });
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardContact == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.Contact;
                    break;
                case CustomerWizardScreen.WorkPhone:
                    this.Title = this.Title + this.GetString(Resource.String.WorkPhone);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.WorkPhone)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
                        new InputFilterNumericMask(16)});
                    this.txtString.InputType = InputTypes.ClassPhone;
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardWorkPhone == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.WorkPhone;
                    break;
                case CustomerWizardScreen.Fax:
                    this.Title = this.Title + this.GetString(Resource.String.Fax);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.Fax)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
                        new InputFilterNumericMask(16)});
                    this.txtString.InputType = InputTypes.ClassPhone;
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardFax == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.Fax;
                    break;
                case CustomerWizardScreen.Extra:
                    this.Title = this.Title + this.GetString(Resource.String.Extra);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.Extra)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(30)
					          });
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardExtra == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.Extra;
                    break;
                case CustomerWizardScreen.LegalName:
                    this.Title = this.Title + this.GetString(Resource.String.LegalName);
                    this.FindViewById<TextView>(Resource.Id.lblString).Text = this.GetString(Resource.String.NewCustomerString, 
						               new Java.Lang.Object[1]
						               {
						                 (Java.Lang.Object) this.GetString(Resource.String.LegalName)
						               });
                    this.txtString.SetFilters(new IInputFilter[1]
					          {
					            (IInputFilter) new InputFilterLengthFilter(75)
					          });
                    this.requiredEntry = this.customerType == null || this.customerType.NewCustomerWizardLegalName == InputLevel.Required;
                    this.txtString.Text = QuickEntryNewCustomer.NewCustomer.LegalName;
                    break;
            }

            // Handlers are attached after the prefill, so setting Text in the switch did not run
            // txtString_TextChanged; the explicit call further down makes up for that.
            this.txtString.TextChanged += new System.EventHandler<Android.Text.TextChangedEventArgs>(this.txtString_TextChanged);
            // The Done action carries the label Next; txtString_EditorAction treats Done as a
            // press of Continue.
            this.txtString.SetImeActionLabel("Next", ImeAction.Done);
            this.txtString.EditorAction += new System.EventHandler<TextView.EditorActionEventArgs>(this.txtString_EditorAction);
            // Only City, State and ZIP fill strArray, and a query with no rows gives no adapter,
            // so every other step, and a suggestion step over an empty table, shows no dropdown.
            if (strArray != null && strArray.Length != 0)
            {
                this.txtString.Adapter = (IListAdapter)new ArrayAdapter<string>((Context)this, Android.Resource.Layout.SimpleDropDownItem1Line, strArray);
                // ORs the autocomplete flag onto the input type the step chose instead of
                // replacing it, so a ZIP step keeps its number class.
                this.txtString.InputType |= InputTypes.TextFlagAutoComplete;
                // Picking a suggestion can move straight on to the next step.
                this.txtString.ItemClick += new System.EventHandler<AdapterView.ItemClickEventArgs>(this.txtString_ItemClick);
            }
            this.btnContinue = this.FindViewById<ImageButton>(Resource.Id.btnContinue);
            // Initial state only; the txtString_TextChanged call below corrects it for prefilled
            // text.
            this.btnContinue.Enabled = !this.requiredEntry;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            this.FindViewById<ImageButton>(Resource.Id.btnCancel).Click += new System.EventHandler(this.btnCancel_Click);
            // Null arguments are fine because the handler reads only txtString. For example, a
            // required name step reopened with a stored name starts with Continue enabled instead
            // of disabled.
            this.txtString_TextChanged(null, null);
            // Keeps the soft keyboard showing when the step opens, so typing can start at once.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

        /// <summary>
        /// Asks for confirmation before discarding the addition. Yes finishes with Ok, which each
        /// earlier wizard step handles in OnActivityResult by also finishing with Ok, so the whole
        /// chain closes. No only dismisses the dialog, and SetCancelable(false) keeps back presses
        /// and outside taps from dismissing it.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            new Android.App.AlertDialog.Builder((Context)this).SetMessage(Resource.String.CancelNewCustomerAddition).SetPositiveButton(Resource.String.CustAcctYesQ, (System.EventHandler<DialogClickEventArgs>)((alertDialogSender, alertDialogEventArgs) =>
            {
                this.SetResult(Result.Ok);
                this.Finish();
            })).SetCancelable(false).SetNegativeButton(Resource.String.CustAcctNoQ, (System.EventHandler<DialogClickEventArgs>)((alertDialogSender, alertDialogEventArgs) => {}))
              .Create()
              .Show();
        }

        /// <summary>
        /// Acts like pressing Continue, but only when the button is enabled, so a required step
        /// still cannot be passed without text.
        /// </summary>
        private void txtString_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (!this.btnContinue.Enabled)
                return;
            this.btnContinue.PerformClick();
        }

        /// <summary>
        /// Only the Done action continues, and only when Continue is enabled; other editor actions
        /// are ignored here.
        /// </summary>
        private void txtString_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != Android.Views.InputMethods.ImeAction.Done || !this.btnContinue.Enabled)
                return;
            this.btnContinue.PerformClick();
        }

        /// <summary>
        /// Continue is allowed when there is any text or the step is optional, so only an empty
        /// required field disables it. Whitespace alone counts as text.
        /// </summary>
        private void txtString_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            this.btnContinue.Enabled = this.txtString.Text.Length > 0 || !this.requiredEntry;
        }

        /// <summary>
        /// Under the wizard setting, the next step is the first field after the current one whose
        /// level on the customer type is non-zero. With none left it goes to sales tax, and the
        /// current step's text is stored before the next screen starts. Without the setting, the
        /// text is stored as the name and quick entry opens directly.
        /// </summary>
        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.UseNewCustomerWizard)
            {
                if (this.customerType != null)
                {
                    Intent intent;
                    // Each test needs both that the candidate step lies after the current one and
                    // that its level is non-zero. Example: from step 3 with a non-zero ZipCode
                    // level, the tests for 1, 2 and 3 fail on the first condition and step 4 is
                    // chosen. If ZipCode were 0, the scan would go on to step 5 for the phone.
                    if ((int)this.customerWizardScreen < 1 && this.customerType.NewCustomerWizardAddress != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 1);
                    }
                    else if ((int)this.customerWizardScreen < 2 && this.customerType.NewCustomerWizardCity != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 2);
                    }
                    else if ((int)this.customerWizardScreen < 3 && this.customerType.NewCustomerWizardState != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 3);
                    }
                    else if ((int)this.customerWizardScreen < 4 && this.customerType.NewCustomerWizardZipCode != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 4);
                    }
                    else if ((int)this.customerWizardScreen < 5 && this.customerType.NewCustomerWizardPhone != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 5);
                    }
                    else if ((int)this.customerWizardScreen < 6 && this.customerType.NewCustomerWizardEmailAddress != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 6);
                    }
                    else if ((int)this.customerWizardScreen < 7 && this.customerType.NewCustomerWizardCellPhone != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 7);
                    }
                    else if ((int)this.customerWizardScreen < 8 && this.customerType.NewCustomerWizardContact != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 8);
                    }
                    else if ((int)this.customerWizardScreen < 9 && this.customerType.NewCustomerWizardWorkPhone != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 9);
                    }
                    else if ((int)this.customerWizardScreen < 10 && this.customerType.NewCustomerWizardFax != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 10);
                    }
                    else if ((int)this.customerWizardScreen < 11 && this.customerType.NewCustomerWizardExtra != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 11);
                    }
                    else if ((int)this.customerWizardScreen < 12 && this.customerType.NewCustomerWizardLegalName != 0)
                    {
                        intent = new Intent((Context)this, typeof(NewCustomerStringActivity));
                        intent.PutExtra("CustomerWizardScreen", 12);
                    }
                    else
                    {
                        // No later field is enabled, so the wizard continues to sales tax; the
                        // customer type ID is still added below.
                        intent = new Intent((Context)this, typeof(NewCustomerSalesTaxActivity));
                    }

                    // Only the field of the current step is written; other fields keep what
                    // earlier steps stored.
                    if (this.customerWizardScreen == CustomerWizardScreen.Name)
                        QuickEntryNewCustomer.NewCustomer.Name = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.Address)
                        QuickEntryNewCustomer.NewCustomer.Address1 = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.City)
                        QuickEntryNewCustomer.NewCustomer.City = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.State)
                        QuickEntryNewCustomer.NewCustomer.State = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.ZIP)
                        QuickEntryNewCustomer.NewCustomer.ZIP = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.PhoneNumber)
                        QuickEntryNewCustomer.NewCustomer.Phone = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.EmailAddress)
                        QuickEntryNewCustomer.NewCustomer.EmailAddress = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.CellPhone)
                        QuickEntryNewCustomer.NewCustomer.CellPhone = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.Contact)
                        QuickEntryNewCustomer.NewCustomer.Contact = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.WorkPhone)
                        QuickEntryNewCustomer.NewCustomer.WorkPhone = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.Fax)
                        QuickEntryNewCustomer.NewCustomer.Fax = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.Extra)
                        QuickEntryNewCustomer.NewCustomer.Extra = this.txtString.Text;

                    if (this.customerWizardScreen == CustomerWizardScreen.LegalName)
                        QuickEntryNewCustomer.NewCustomer.LegalName = this.txtString.Text;
            
                    // Passed on so every following screen loads the same customer type and applies
                    // the same levels.
                    intent.PutExtra("CustomerTypeID", this.customerType.ID);
                    // The request code is not checked in OnActivityResult, so any Ok result closes
                    // this step.
                    this.StartActivityForResult(intent, Resource.Id.btnContinue);
                }
            }
            else
            {
                // Without the wizard only the name is collected, so this single screen is the
                // whole flow.
                QuickEntryNewCustomer.NewCustomer.Name = this.txtString.Text;
                Intent intent = new Intent((Context)this, typeof(QuickEntryActivity));
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetFlags(ActivityFlags.ClearTop);
                // Forwards the sales tax code this screen received, or -1 when it had none.
                intent.PutExtra("SalesTaxCodeID", this.Intent.GetLongExtra("SalesTaxCodeID", -1L));
                intent.PutExtra("CustomerStopID", (long)DataAccess.HandheldClassSettings.NewCustomerStopID);
                this.StartActivityForResult(intent, Resource.Id.btnContinue);
            }
        }

        /// <summary>
        /// Passes success backwards: when a later step, the sales tax screen or quick entry returns
        /// Ok, this step finishes with Ok so its own starter sees completion too. Any other result
        /// leaves this step showing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Android.App.Result.Ok)
            {
                this.SetResult(Result.Ok);
                this.Finish();
            }
        }
    }
}
