using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using Android.Views;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/NewCustomerTypeActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(
        TitleResourceId = Resource.String.menuitem_Main_AccountSetup_NewCustomer_Add)]
    public class NewCustomerTypeActivity : SelviZaActivity
	{

		NewCustomerTypeAdapter newCustomerTypeAdapter;
		ListView lstCustomerType;
		ImageButton btnContinue;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.newcustomertype);

			// Only customer types flagged for the new customer wizard are offered.
			List<CustomerType> customerTypes = DataAccess.Database.Table<CustomerType>().Where(data => data.NewCustomerWizardType).ToList();
            //Render the new customer objects to the UI listview control

            newCustomerTypeAdapter = new NewCustomerTypeAdapter(this, customerTypes);
			lstCustomerType = FindViewById<ListView>(Resource.Id.lstCustomerType);
			lstCustomerType.Adapter = newCustomerTypeAdapter;

			lstCustomerType.FastScrollEnabled = true;
			lstCustomerType.ItemClick += lstCustomerType_ItemClick;
			lstCustomerType.ChoiceMode = ChoiceMode.Single;
			lstCustomerType.SetSelector(Resource.Color.list_selector);

			btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
			// Continue stays disabled until a row is chosen or a kept choice is restored.
			btnContinue.Enabled = false;
			btnContinue.Click += btnContinue_Click;

			ImageButton btnCancel = FindViewById<ImageButton>(Resource.Id.btnCancel);
			btnCancel.Click += btnCancel_Click;

            // The kept customer type code is read through Length, so it has to be non-null before
            // this screen opens. An empty code means there is nothing to restore.
            if (QuickEntryNewCustomer.NewCustomer.CustomerTypeCode.Length > 0)
            {
                // FindIndex returns -1 when the remembered code is no longer among the wizard
                // customer types. In that case nothing is restored and Continue stays disabled
                // until the user picks again.
                if (customerTypes.FindIndex(row => row.Code == QuickEntryNewCustomer.NewCustomer.CustomerTypeCode) > -1)
                {
                    lstCustomerType.SetItemChecked(customerTypes.FindIndex(row => row.Code == QuickEntryNewCustomer.NewCustomer.CustomerTypeCode), true);
                    // Calling the click handler by hand runs the same enable logic as a real tap.
                    // It must come after SetItemChecked, because the position passed in is read
                    // back from CheckedItemPosition. Without it, a restored selection would show
                    // as checked while Continue stayed disabled.
                    lstCustomerType_ItemClick(null, new AdapterView.ItemClickEventArgs(null, null, lstCustomerType.CheckedItemPosition, 0));
                }
            }
		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			// A confirmed cancel reports Ok so that every parent wizard screen finishes as well
			// and control returns to customer settings. SetCancelable(false) means only the two
			// buttons can dismiss the dialog.
			new Android.App.AlertDialog.Builder(this)
				.SetMessage(Resource.String.Msg_AddNewCustomerReturnToCustomerSettings)
				.SetPositiveButton(Resource.String.Menu_YesCancel, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) {
					SetResult(Result.Ok);
					this.Finish();
				})
				.SetCancelable(false)
				.SetNegativeButton(Resource.String.Menu_NoCancel, delegate
						{
							//Do not end the NewCustomerTypeActivity, just cancel the dialog
						})
				.Create()
				.Show();
		}

		//This event is raised when the user chooses an item in the customer type listview
		void lstCustomerType_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The handler is also called by hand with a position taken from CheckedItemPosition,
			// which can be -1 when nothing is checked.
			if (e.Position >= 0)
			{
				btnContinue.Enabled = true;    //Enable the 'Continue' button
			}
		}

		void btnContinue_Click(object sender, EventArgs e)
		{
            // Get the value of the selected customer type
            QuickEntryNewCustomer.NewCustomer.CustomerTypeCode = newCustomerTypeAdapter[lstCustomerType.CheckedItemPosition].Code;
            //proceed to the 'ReasonGroup' activity 
            Intent newCustomerTypeActivityIntent = null;
            // The customer type decides whether the start reason group screen is shown. When it is
            // NotDisplayed, the wizard goes straight to the string entry screen and no group or
            // reason is chosen.
            if (newCustomerTypeAdapter[lstCustomerType.CheckedItemPosition].NewCustomerWizardStartReasonGroup != InputLevel.NotDisplayed)
            {
                newCustomerTypeActivityIntent = new Intent(this, typeof(NewCustomerStartReasonGroupActivity));
            }
            else
            {
                newCustomerTypeActivityIntent = new Intent(this, typeof(NewCustomerStringActivity));
            }
            // Only the ID is passed on. Each later screen loads the CustomerType again to read its
            // input levels.
            newCustomerTypeActivityIntent.PutExtra("CustomerTypeID",newCustomerTypeAdapter[lstCustomerType.CheckedItemPosition].ID);
            // Respond to the result code to enable this activity to return its result code to its parent activity
            // which will allow it to return to the 'NewCustomerTypeActivity' if the user is back tracking through the wizard pages.
            StartActivityForResult(newCustomerTypeActivityIntent, Resource.Id.btnContinue);
		}

        /// <summary>
        /// The request code is not checked, so any Ok result closes this screen and passes Ok on to
        /// its own parent. The chain unwinds the whole wizard that way, both after the record is
        /// added and after a confirmed cancel further down. A non-Ok result, such as the user
        /// pressing back, leaves this screen open with its selection kept.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Check if the result code data is 'ok'
            if (resultCode == Result.Ok)
            {
                //The result return is 'Ok'; the current activity should consumed the result value and send its own 'Ok' value to its parent
                //Inform its parent that the activity was not cancelled, hence the record was added
                SetResult(Result.Ok);
                Finish();
            }
        }
    }

	/// <summary>
	/// Lists customer types by code and description. Positions match the list order, which is how
	/// the selection is read back in btnContinue_Click.
	/// </summary>
	public class NewCustomerTypeAdapter : BaseAdapter<CustomerType>
	{
		List<CustomerType> customerType;
		Activity activity;

		public NewCustomerTypeAdapter(Activity activity, List<CustomerType> customerType)
		{
			this.activity = activity;
			this.customerType = customerType;
		}

		public override CustomerType this[int position]
		{
			get { return customerType[position]; }
		}

		public override int Count
		{
			get { return customerType.Count; }
		}

		public override long GetItemId(int position)
		{
			// The row ID is the database ID of the customer type.
			return customerType[position].ID;

		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Recycled row views are refilled here rather than inflated again.
			View view = convertView;

			if (view == null)
				view = activity.LayoutInflater.Inflate(Resource.Layout.newcustomertypeitem, parent, false);

			view.FindViewById<TextView>(Resource.Id.lblCustomerTypeCode).Text = customerType[position].Code;
			view.FindViewById<TextView>(Resource.Id.lblCustomerTypeDescription).Text = customerType[position].Description;

			return view;
		}
	}
	[Activity(Label = "@string/NewCustomerStartReasonGroupActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.NewCustomerStartReasonGroupActivity)]
	public class NewCustomerStartReasonGroupActivity : SelviZaActivity
	{
		NewCustomerStartReasonGroupAdapter newCustomerStartReasonGroupAdapter;

		ListView lstCustomerStartReasonGroup;
		ImageButton btnContinue;

        private CustomerType customerType;

        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.newcustomerstartreasongroup);

            // A missing extra gives -1, which leaves customerType null.
            long customerType_ID = Intent.GetLongExtra("CustomerTypeID", -1);
            if (customerType_ID > -1)
            {
                this.customerType = DataAccess.Database.Find<CustomerType>(customerType_ID);
            }
            // All start reason groups are listed, not only those tied to the chosen customer type.
            List<StartReasonGroups> startReasonGroups = DataAccess.Database.Table<StartReasonGroups>().ToList();
            //Render the new customer objects to the UI listview control
			newCustomerStartReasonGroupAdapter = new NewCustomerStartReasonGroupAdapter(this, startReasonGroups);
			lstCustomerStartReasonGroup = FindViewById<ListView>(Resource.Id.lstReasonGroup);
			lstCustomerStartReasonGroup.Adapter = newCustomerStartReasonGroupAdapter;

            lstCustomerStartReasonGroup.FastScrollEnabled = true;
            lstCustomerStartReasonGroup.ItemClick += lstCustomerStartReasonGroup_ItemClick;
            lstCustomerStartReasonGroup.ChoiceMode = ChoiceMode.Single;
			lstCustomerStartReasonGroup.SetSelector(Resource.Color.list_selector);

			btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            // Continue starts enabled unless a group is Required or the customer type could not be
            // loaded. For example, with Optional the user can continue without choosing; with
            // Required a row must be picked first.
            btnContinue.Enabled = !(this.customerType == null || this.customerType.NewCustomerWizardStartReasonGroup == InputLevel.Required);
			btnContinue.Click += btnContinue_Click;

			ImageButton btnCancel = FindViewById<ImageButton>(Resource.Id.btnCancel);
			btnCancel.Click += btnCancel_Click;

            //In the event that the user decided to use the back option to the parent activity
            //while they are in the wizard sequence below, it retains the previous entries in the wizard:
            if (QuickEntryNewCustomer.NewCustomer.StartReasonGroupCode.Length > 0)
            {
                // If the kept group code is not in the list, nothing is restored.
                if (startReasonGroups.FindIndex(row => row.Code == QuickEntryNewCustomer.NewCustomer.StartReasonGroupCode) > -1)
                {
                    // The order matters here as well: the row is checked first so the handler can
                    // read the checked position back.
                    lstCustomerStartReasonGroup.SetItemChecked(startReasonGroups.FindIndex(row => row.Code == QuickEntryNewCustomer.NewCustomer.StartReasonGroupCode), true);
                    lstCustomerStartReasonGroup_ItemClick(null, new AdapterView.ItemClickEventArgs(null, null, lstCustomerStartReasonGroup.CheckedItemPosition, 0));
                }
            }

		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			new Android.App.AlertDialog.Builder(this)
				.SetMessage(Resource.String.Msg_AddNewCustomerReturnToCustomerSettings)
				.SetPositiveButton(Resource.String.Menu_YesCancel, delegate(object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                    {
                        this.SetResult(Result.Ok);
                        this.Finish();
                    })
				.SetCancelable(false)
				.SetNegativeButton(Resource.String.Menu_NoCancel, delegate
						{
							//Do not end the current activity, just cancel the dialog
						})
				.Create()
				.Show();
		}

		//This event is raised when the user chooses an item in the startreason listview
		void lstCustomerStartReasonGroup_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (e.Position >= 0)
			{
				btnContinue.Enabled = true;    //Enable the 'Continue' button
			}
		}

		void btnContinue_Click(object sender, EventArgs e)
		{
			//Save the user selection
            Intent newStartReasonGroupActivityIntent = null;
            //Get the value of the selected start reason group in case there are start reason groups
            if (lstCustomerStartReasonGroup.CheckedItemPosition > -1)
            {
                // CheckedItemPosition is -1 when nothing is picked. In that case any previously
                // kept group code stays as it is.
                QuickEntryNewCustomer.NewCustomer.StartReasonGroupCode = newCustomerStartReasonGroupAdapter[lstCustomerStartReasonGroup.CheckedItemPosition].Code;
            }

            //Proceed to the 'StartReason' activity or 'NewCustomerString' activity, depending on whether
            //'StartReasons for the customer type are displayed or not.
            if (customerType.NewCustomerWizardStartReason != InputLevel.NotDisplayed && lstCustomerStartReasonGroup.CheckedItemPosition > -1)
            {
                
                newStartReasonGroupActivityIntent = new Intent(this, typeof(NewCustomerStartReasonActivity));
                // The group code is used on the next screen to match StartReasons.GroupID.
                newStartReasonGroupActivityIntent.PutExtra("CustomerStartReasonGroupCode", newCustomerStartReasonGroupAdapter[lstCustomerStartReasonGroup.CheckedItemPosition].Code);
            }
            else
            {
                newStartReasonGroupActivityIntent = new Intent(this, typeof(NewCustomerStringActivity));
            }
            // This reads customerType.ID, so it relies on the customer type having been found in
            // OnCreate.
            newStartReasonGroupActivityIntent.PutExtra("CustomerTypeID", this.customerType.ID);
            // Respond to the result code to enable this activity to return its result code to its parent activity
            // which will allow it to return to the 'NewCustomerTypeActivity' if the user is back tracking through the wizard pages.
            StartActivityForResult(newStartReasonGroupActivityIntent, Resource.Id.btnContinue);
		}

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Check if the result code data is 'ok'
            if (resultCode == Result.Ok)
            {
                //The result return is 'Ok'; the current activity should consumed the result value and send its own 'Ok' value to its parent
                //Inform its parent that the activity was not cancelled, hence the record was added
                SetResult(Result.Ok);
                Finish();
            }
        }

    }

	/// <summary>
	/// Lists start reason groups by code, label and description, in list order.
	/// </summary>
	public class NewCustomerStartReasonGroupAdapter : BaseAdapter<StartReasonGroups>
	{
		List<StartReasonGroups> startReasonGroups;
		Activity activity;

		public NewCustomerStartReasonGroupAdapter(Activity activity, List<StartReasonGroups> startReasonGroups)
		{
			this.activity = activity;
			this.startReasonGroups = startReasonGroups;
		}

		public override StartReasonGroups this[int position]
		{
			get { return startReasonGroups[position]; }
		}

		public override int Count
		{
			get { return startReasonGroups.Count; }
		}

		public override long GetItemId(int position)
		{
			return startReasonGroups[position].ID;

		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;

			if (view == null)
				view = activity.LayoutInflater.Inflate(Resource.Layout.newcustomerstartreasongroupitem, parent, false);

			view.FindViewById<TextView>(Resource.Id.lblCustomerStartReasonGroupCode).Text = startReasonGroups[position].Code;
            view.FindViewById<TextView>(Resource.Id.lblCustomerStartReasonGroupLabel).Text = startReasonGroups[position].Label;
			view.FindViewById<TextView>(Resource.Id.lblCustomerStartReasonGroupDescription).Text = startReasonGroups[position].Description;

			return view;
		}
	}

	[Activity(Label = "@string/NewCustomerStartReasonActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.NewCustomerStartReasonActivity)]
	public class NewCustomerStartReasonActivity : SelviZaActivity
	{
		NewCustomerStartReasonAdapter newCustomerStartReasonAdapter;

		ListView lstCustomerStartReason;
		ImageButton btnContinue;

        private CustomerType customerType;

        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.newcustomerstartreason);

            long customerType_ID = Intent.GetLongExtra("CustomerTypeID", -1);
            if (customerType_ID > -1)
            {
                this.customerType = DataAccess.Database.Find<CustomerType>(customerType_ID);
            }
            String customerStartReasonGroupCode = Intent.GetStringExtra("CustomerStartReasonGroupCode");
            // Only reasons whose GroupID equals the chosen group code are listed, so a group with
            // no reasons gives an empty list.
            List<StartReasons> startReasons = DataAccess.Database.Table<StartReasons>().Where(row => row.GroupID == customerStartReasonGroupCode).ToList();
            //Render the new customer objects to the UI listview control
			newCustomerStartReasonAdapter = new NewCustomerStartReasonAdapter(this, startReasons);
			lstCustomerStartReason = FindViewById<ListView>(Resource.Id.lstReason);
			lstCustomerStartReason.Adapter = newCustomerStartReasonAdapter;

            lstCustomerStartReason.FastScrollEnabled = true;
            lstCustomerStartReason.ItemClick += lstCustomerStartReason_ItemClick;
            lstCustomerStartReason.ChoiceMode = ChoiceMode.Single;
			lstCustomerStartReason.SetSelector(Resource.Color.list_selector);

			btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            // The same rule as on the group screen applies: a Required start reason keeps Continue
            // disabled until a row is picked.
            btnContinue.Enabled = !(this.customerType == null || this.customerType.NewCustomerWizardStartReason == InputLevel.Required);
			btnContinue.Click += btnContinue_Click;

			ImageButton btnCancel = FindViewById<ImageButton>(Resource.Id.btnCancel);
			btnCancel.Click += btnCancel_Click;

            //In the event that the user decided to use the back option to the parent activity
            //while they are in the wizard sequence below, it retains the previous entries in the wizard:
            if (QuickEntryNewCustomer.NewCustomer.StartReasonCode.Length > 0)
            {
                // A kept reason code from a different group is not found here and is not restored.
                if (startReasons.FindIndex(row => row.Code == QuickEntryNewCustomer.NewCustomer.StartReasonCode) > -1)
                {
                    // The row is checked before the handler runs, so the handler reads the right
                    // position.
                    lstCustomerStartReason.SetItemChecked(startReasons.FindIndex(row => row.Code == QuickEntryNewCustomer.NewCustomer.StartReasonCode), true);
                    lstCustomerStartReason_ItemClick(null, new AdapterView.ItemClickEventArgs(null, null, lstCustomerStartReason.CheckedItemPosition, 0));
                }
            }

		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			new Android.App.AlertDialog.Builder(this)
				.SetMessage(Resource.String.Msg_AddNewCustomerReturnToCustomerSettings)
				.SetPositiveButton(Resource.String.Menu_YesCancel, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                {
                    this.SetResult(Result.Ok);
                    this.Finish();
                })
				.SetCancelable(false)
				.SetNegativeButton(Resource.String.Menu_NoCancel, delegate
						{
							//Do not end the current activity, just cancel the dialog
						})
				.Create()
				.Show();
		}

		//This event is raised when the user chooses an item in the startreason listview
		void lstCustomerStartReason_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (e.Position >= 0)
			{
				btnContinue.Enabled = true;    //Enable the 'Continue' button
			}
		}

		void btnContinue_Click(object sender, EventArgs e)
		{

            // With no row picked, any previously kept reason code is cleared.
            if (lstCustomerStartReason.CheckedItemPosition > -1)
            {
                //Save the user selection
                QuickEntryNewCustomer.NewCustomer.StartReasonCode = newCustomerStartReasonAdapter[lstCustomerStartReason.CheckedItemPosition].Code;
            }
            else
            {
                QuickEntryNewCustomer.NewCustomer.StartReasonCode = String.Empty;
            }
            // ALWAYS go on to the NewCustomerStringActivity
            Intent newStartReasonGroupActivityIntent = new Intent(this, typeof(NewCustomerStringActivity));
            // This relies on customerType having been loaded in OnCreate.
            newStartReasonGroupActivityIntent.PutExtra("CustomerTypeID", this.customerType.ID);
            // Respond to the result code to enable this activity to return its result code to its parent activity
            // which will allow it to return to the 'NewCustomerTypeActivity' if the user is back tracking through the wizard pages.
            StartActivityForResult(newStartReasonGroupActivityIntent, Resource.Id.btnContinue);
		}

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Check if the result code data is 'ok'
            if (resultCode == Result.Ok)
            {
                //The result return is 'Ok'; the current activity should consumed the result value and send its own 'Ok' value to its parent
                //Inform its parent that the activity was not cancelled, hence the record was added
                SetResult(Result.Ok);
                Finish();
            }
        }
    }

	/// <summary>
	/// Lists start reasons by code and description for one group only.
	/// </summary>
	public class NewCustomerStartReasonAdapter : BaseAdapter<StartReasons>
	{
		List<StartReasons> startReasons;
		Activity activity;

		public NewCustomerStartReasonAdapter(Activity activity, List<StartReasons> startReasons)
		{
			this.activity = activity;
			this.startReasons = startReasons;
		}

		public override StartReasons this[int position]
		{
			get { return startReasons[position]; }
		}

		public override int Count
		{
			get { return startReasons.Count; }
		}

		public override long GetItemId(int position)
		{
			return startReasons[position].ID;

		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;

			if (view == null)
				view = activity.LayoutInflater.Inflate(Resource.Layout.newcustomerstartreasonitem, parent, false);

            view.FindViewById<TextView>(Resource.Id.lblCustomerStartReasonCode).Text = startReasons[position].Code;
			view.FindViewById<TextView>(Resource.Id.lblCustomerStartReasonDescription).Text = startReasons[position].Description;

			return view;
		}
	}
}
