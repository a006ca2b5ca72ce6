/*
 * Shows and edits the socket connection settings (primary and alternate address, port, user,
 * password, SSL flag and, for the M1 server type, a tenant), filling each field from an intent
 * extra when present and otherwise from HandheldClassSettings. A scanned barcode URI can overwrite
 * these fields through UpdateSettings. Saving writes the fields back to HandheldClassSettings: in
 * normal mode it stores them with Database.Update and closes, while in no-data mode it first
 * checks that the fields are complete and then starts TransferActivity to request a company. The
 * M1 type is stored as a "mo:" prefix on the addresses and a "tenant:user" user string, which
 * OnCreate takes apart and SaveSettingsAndClose builds again. The activity also starts a forced
 * program update and reports the package install and uninstall status intents that come back to
 * it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Views.InputMethods;
using SelviZa.Common.BusinessLayer;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Utilities;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Adapter;
using AdvComms;
using PackageInstallerStatus = Android.Content.PM.PackageInstallStatus;

namespace SelviZa.Presentation
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop, Label = "@string/TransferParametersActivity")]
	[SelviZaActivityAttribute(TitleResourceId = Resource.String.Settings)]
	public class TransferParametersActivity : SelviZaActivity
	{
		private EditText txtServerAddress;

        private EditText txtAlternateServerAddress;
        
        private EditText txtPortNumber;

        private EditText txtUser;
        
        private EditText txtPassword;

		private CheckBox chkUseSSL;

        private Spinner spnActiveServer;

		private Spinner spnServerType;

		private TextView lblTenant;
		private EditText txtTenant;

		/// <summary>
		/// Set from the "NoData" extra. When true, Back asks before quitting the app, and saving
		/// validates the fields and then requests a company instead of writing to the database.
		/// </summary>
		private bool noDataMode = false;

        /// <summary>
        /// Scans a barcode and passes the decoded text to UpdateSettings.
        /// </summary>
        private ScannerCamera barcodeScanner;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Set when either address carries the "mo:" prefix. It later decides whether the user
			// string is split into tenant and user, and which server type is preselected.
			bool isMOserver = false;

			// Create your application here
			SetContentView(Resource.Layout.TransferParameters);

			noDataMode = Intent.GetBooleanExtra("NoData", false);

			this.txtServerAddress = this.FindViewById<EditText>(Resource.Id.txtServerAddress);
			if (Intent.HasExtra("PrimaryAddress"))
			{
				this.txtServerAddress.Text = Intent.GetStringExtra("PrimaryAddress").ToString();
			}
			else
			{
				this.txtServerAddress.Text = HandheldClassSettings.SocketServer;
			}
			// Strips the M1 marker so the field shows only the host, for example "mo:server1"
			// becomes "server1".
			if (this.txtServerAddress.Text.ToLower().StartsWith("mo:"))
			{
				this.txtServerAddress.Text = this.txtServerAddress.Text.Substring(this.txtServerAddress.Text.IndexOf("mo:") + 3);
				isMOserver = true;
			}

			this.txtAlternateServerAddress = this.FindViewById<EditText>(Resource.Id.txtAlternateServerAddress);
			if (Intent.HasExtra("SecondaryAddress"))
			{
				this.txtAlternateServerAddress.Text = Intent.GetStringExtra("SecondaryAddress").ToString();
			}
			else
			{
				this.txtAlternateServerAddress.Text = HandheldClassSettings.AlternateSocketServer;
			}
			if (this.txtAlternateServerAddress.Text.ToLower().StartsWith("mo:"))
			{
				this.txtAlternateServerAddress.Text = this.txtAlternateServerAddress.Text.Substring(this.txtAlternateServerAddress.Text.IndexOf("mo:") + 3);
				isMOserver = true;
			}

			this.txtPortNumber = this.FindViewById<EditText>(Resource.Id.txtPortNumber);
			if (Intent.HasExtra("Port"))
			{
				this.txtPortNumber.Text = Intent.GetIntExtra("Port", 40001).ToString();
			}
			else
			{
				this.txtPortNumber.Text = HandheldClassSettings.SocketPort.ToString();
			}

			lblTenant = this.FindViewById<TextView>(Resource.Id.lblTenant);
			txtTenant = this.FindViewById<EditText>(Resource.Id.txtTenant);
			this.txtUser = this.FindViewById<EditText>(Resource.Id.txtUser);
			if (Intent.HasExtra("User"))
			{
				this.txtUser.Text = Intent.GetStringExtra("User").ToString();
			}
			else
			{
				this.txtUser.Text = HandheldClassSettings.SocketUser;
			}
			// The tenant split reads the saved SocketUser, not the field just filled, and splits
			// at the first colon: "T1:user" gives tenant "T1" and user "user".
			if(isMOserver && HandheldClassSettings.SocketUser.Contains(":"))
			{
				txtTenant.Text = HandheldClassSettings.SocketUser.Substring(0, HandheldClassSettings.SocketUser.IndexOf(":"));
				txtUser.Text = HandheldClassSettings.SocketUser.Substring(HandheldClassSettings.SocketUser.IndexOf(":") + 1);
			}

			this.txtPassword = this.FindViewById<EditText>(Resource.Id.txtPassword);
			if (Intent.HasExtra("Password"))
			{
				// Passwords that arrive through the intent or a barcode are decrypted, but the
				// saved SocketPassword is shown as it is.
				this.txtPassword.Text = DecryptPassword(Intent.GetStringExtra("Password"));
			}
			else
			{
				this.txtPassword.Text = HandheldClassSettings.SocketPassword;
			}

            chkUseSSL = this.FindViewById<CheckBox>(Resource.Id.chkUseSSL);
			if (Intent.HasExtra("UseSSL"))
			{
				chkUseSSL.Checked = Intent.GetBooleanExtra("UseSSL", false);
			}
			else
			{
				chkUseSSL.Checked = HandheldClassSettings.UseHTTPS;
			}

			barcodeScanner = new ScannerCamera(this, delegate(string uri) {
                UpdateSettings(uri);
            });

			// Defines a button to scan for barcode
			var btnScan = this.FindViewById<ImageButton>(Resource.Id.btnScan);
			btnScan.Click += btnScan_Click;

			// Defines a button to save the settings
			var btnSave = this.FindViewById<ImageButton>(Resource.Id.btnSave);
			btnSave.Click += btnSave_Click;

			// Defines a button to force a program update
			var btnForceProgramUpdate = this.FindViewById<Button>(Resource.Id.btnForceProgramUpdate);
			btnForceProgramUpdate.Click += btnForceProgramUpdate_Click;

            // The spinner lists the saved addresses, not the text fields, so edits made on this
            // screen do not appear in it until the settings are saved and the screen is opened
            // again.
            List<string> availableServers = new List<string>
			{
				HandheldClassSettings.SocketServer,
				HandheldClassSettings.AlternateSocketServer
			};
            spnActiveServer = this.FindViewById<Spinner>(Resource.Id.spnActiveServer);
            spnActiveServer.Adapter = new SocketServerAdapater(this, availableServers);
            int activeServerIndex = ((SocketServerAdapater)spnActiveServer.Adapter).GetItemPosition(HandheldClassSettings.ActiveSocketServer);
            // GetItemPosition returns -1 when the active server matches neither saved address, so
            // the first entry is selected instead.
            spnActiveServer.SetSelection(activeServerIndex >= 0 ? activeServerIndex : 0);

			txtPassword.SetImeActionLabel("Save Settings", ImeAction.Done);
			txtPassword.EditorAction += txtPassword_EditorAction;

			spnServerType = FindViewById<Spinner>(Resource.Id.spnServerType);
			EnumAdapter<ServerType> serverTypeAdapter = new EnumAdapter<ServerType>(this);
			spnServerType.Adapter = serverTypeAdapter;
			spnServerType.ItemSelected += spnServerType_ItemSelected;

			// Index 1 of the server-type adapter is selected when a "mo:" prefix was found and
			// index 0 otherwise. This selection raises ItemSelected, which shows or hides the
			// tenant field.
			spnServerType.SetSelection(isMOserver ? 1 : 0);
		}

		private void btnScan_Click(Object sender, EventArgs e)
        {
            barcodeScanner.Scan();
        }

        /// <summary>
        /// Reads the scanned URI's query parameters "primary-address", "secondary-address", "port",
        /// "user", "password" and "use-ssl" into the fields. It leaves the tenant and the server
        /// type as they are.
        /// </summary>
        private void UpdateSettings(string uriString)
        {
			Android.Net.Uri uri = Android.Net.Uri.Parse(uriString);
			if (uri != null)
			{
				txtServerAddress.Text = uri.GetQueryParameter("primary-address");
				txtAlternateServerAddress.Text = uri.GetQueryParameter("secondary-address");
				int portNumber;
				// The port field is changed only when "port" parses as an integer, so a missing or
				// non-numeric value keeps the current port.
				if(int.TryParse(uri.GetQueryParameter("port") ?? "", out portNumber))
				{
					txtPortNumber.Text = portNumber.ToString();
				}
				txtUser.Text = uri.GetQueryParameter("user");
				txtPassword.Text = DecryptPassword(uri.GetQueryParameter("password"));
				// SSL is turned on only for the exact value "1". Any other value, or a missing
				// one, clears the box.
				chkUseSSL.Checked = uri.GetQueryParameter("use-ssl") == "1";
			}
        }

		/// <summary>
		/// The tenant field and its label are shown only while the selected server type is M1. Gone
		/// also removes them from the layout.
		/// </summary>
		private void spnServerType_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
		{
			EnumAdapter<ServerType> serverTypeAdapter = (EnumAdapter<ServerType>)spnServerType.Adapter;
			ServerType serverType = serverTypeAdapter[e.Position];

			if(serverType == ServerType.M1)
			{
				txtTenant.Visibility = lblTenant.Visibility = ViewStates.Visible;
			}
			else
			{
				txtTenant.Visibility = lblTenant.Visibility = ViewStates.Gone;
			}
		}

		private void btnForceProgramUpdate_Click(object sender, EventArgs e)
		{
			Intent m_transferActivity = new Intent(this, typeof(TransferActivity));
			m_transferActivity.PutExtra("TransferType", (int)TransferType.SyncPublish);
			// The button id serves as the request code, which OnActivityResult uses to tell this
			// result apart from the one started by Save.
			StartActivityForResult(m_transferActivity, Resource.Id.btnForceProgramUpdate);
		}

		public override void OnBackPressed()
		{
			// In no-data mode, Back does not simply close the screen. Confirming exits the whole
			// app through ExitSelviZa_Click, and the No button just dismisses the dialog.
			if(noDataMode)
			{
				Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
				builder.SetMessage(Resource.String.ConfirmExit);
				builder.SetPositiveButton(Resource.String.Yes, new EventHandler<DialogClickEventArgs>(ExitSelviZa_Click));
				builder.SetNegativeButton(Resource.String.No, (EventHandler<DialogClickEventArgs>)null);
				builder.Create().Show();
			}
			else
			{
				base.OnBackPressed();
			}
		}

		private void ExitSelviZa_Click(object sender, DialogClickEventArgs e)
		{
			Intent returnIntent = new Intent();
			// The caller is expected to read "QuitApplication" from the result and shut the app
			// down.
			returnIntent.PutExtra("QuitApplication", true);
			this.SetResult(Result.Ok, returnIntent);
			this.Finish();
		}

		/// <summary>
		/// Lets the keyboard's Done key on the password field act like the Save button.
		/// </summary>
		private void txtPassword_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			if(e.ActionId == ImeAction.Done)
			{
				SaveSettingsAndClose();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveSettingsAndClose();
		}

		/// <summary>
		/// Checks the fields only in no-data mode, writes them to HandheldClassSettings, and then
		/// either requests a company or stores the settings and closes. When the check fails, it
		/// shows a dialog for the first missing item and moves focus to that field.
		/// </summary>
		private void SaveSettingsAndClose()
		{
			bool switchActivities = true;

			if (noDataMode)
			{
				// At least one address is needed, and the port, user and password must all be
				// non-blank. M1 also needs a tenant.
				switchActivities = 
					(txtServerAddress.Text.Trim().Length > 0 || txtAlternateServerAddress.Text.Trim().Length > 0) &&
					(txtPortNumber.Text.Trim().Length > 0 && txtUser.Text.Trim().Length > 0 && txtPassword.Text.Trim().Length > 0);

				if(switchActivities && spnServerType.SelectedItem.ToString() == "M1" && txtTenant.Text.Trim().Length == 0)
				{
					switchActivities = false;
				}
			}

			if (switchActivities)
			{
				if (spnServerType.SelectedItem.ToString() == "M1")
				{
					// The "mo:" prefix is added unless the text already starts with it, so
					// "server1" is saved as "mo:server1". The user is saved as tenant, a colon,
					// then user.
					HandheldClassSettings.SocketServer = (txtServerAddress.Text.ToLower().StartsWith("mo:") ? "" : "mo:") + txtServerAddress.Text.Trim();
					HandheldClassSettings.AlternateSocketServer = (txtAlternateServerAddress.Text.ToLower().StartsWith("mo:") ? "" : "mo:") + txtAlternateServerAddress.Text.Trim();
					HandheldClassSettings.SocketUser = txtTenant.Text.Trim() + ":" + txtUser.Text.Trim();
				}
				else
				{
					HandheldClassSettings.SocketServer = txtServerAddress.Text.Trim();
					HandheldClassSettings.AlternateSocketServer = txtAlternateServerAddress.Text.Trim();
					HandheldClassSettings.SocketUser = txtUser.Text.Trim();
				}

				try
				{
                    // Text that is not a number, including empty text, makes Convert throw, and
                    // the port is then stored as 0.
                    HandheldClassSettings.SocketPort = Convert.ToInt32(txtPortNumber.Text);
				}
				catch
				{
					HandheldClassSettings.SocketPort = 0;
				}
                HandheldClassSettings.SocketPassword = txtPassword.Text;
				//Second check...just in case
                HandheldClassSettings.ActiveSocketServer = spnActiveServer.SelectedItem == null ? (HandheldClassSettings.SocketServer.Length > 0 ? HandheldClassSettings.SocketServer : HandheldClassSettings.AlternateSocketServer) : spnActiveServer.SelectedItem.ToString();
				// The chosen active server must equal one of the two saved addresses. If the
				// primary was edited from "a" to "b" while the spinner still shows "a", the match
				// fails and the active server falls back to the primary address.
				if ((HandheldClassSettings.ActiveSocketServer != HandheldClassSettings.SocketServer) && (HandheldClassSettings.ActiveSocketServer != HandheldClassSettings.AlternateSocketServer))
				{
					HandheldClassSettings.ActiveSocketServer = HandheldClassSettings.SocketServer;
				}

				HandheldClassSettings.UseHTTPS = chkUseSSL.Checked;

				// In no-data mode nothing is written to the database here. The settings are only
				// used by TransferActivity's company request, and its result is handled in
				// OnActivityResult.
				if (noDataMode)
				{
					Intent m_transferActivity = new Intent(this, typeof(TransferActivity));
					m_transferActivity.PutExtra("TransferType", (int)TransferType.RequestCompany);
					StartActivityForResult(m_transferActivity, Resource.Id.btnSave);
				}
				else
				{
					Database.Update(HandheldClassSettings, null);
					this.Finish();
				}
			}
			else
			{
				// The checks run in a fixed order (server, port, user, password, tenant), so only
				// the first problem found gets a dialog. Its OK button moves focus to that field.
				if (txtServerAddress.Text.Trim().Length == 0 && txtAlternateServerAddress.Text.Trim().Length == 0)
				{
					Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
					builder.SetMessage(Resource.String.noServerInformed);
					builder.SetPositiveButton(Resource.String.OK, new EventHandler<DialogClickEventArgs>(EnterServer_Click));
					builder.Create().Show();
				}
				else if (txtPortNumber.Text.Trim().Length == 0 || txtPortNumber.Text.Trim() == "0")
				{
					Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
					builder.SetMessage(Resource.String.noPortNumberInformed);
					builder.SetPositiveButton(Resource.String.OK, new EventHandler<DialogClickEventArgs>(EnterPortNumber_Click));
					builder.Create().Show();
				}
				else if (txtUser.Text.Length == 0)
				{
					Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
					builder.SetMessage(Resource.String.noUserInformed);
					builder.SetPositiveButton(Resource.String.OK, new EventHandler<DialogClickEventArgs>(EnterUser_Click));
					builder.Create().Show();
				}
				else if (txtPassword.Text.Length == 0)
				{
					Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
					builder.SetMessage(Resource.String.noPasswordInformed);
					builder.SetPositiveButton(Resource.String.OK, new EventHandler<DialogClickEventArgs>(EnterPassword_Click));
					builder.Create().Show();
				}
				else if(spnServerType.SelectedItem.ToString() == "M1" && txtTenant.Text.Trim().Length == 0)
				{
					Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
					builder.SetMessage(Resource.String.NoTenantID);
					builder.SetPositiveButton(Resource.String.OK, new EventHandler<DialogClickEventArgs>(EnterTenant_Click));
					builder.Create().Show();
				}
			}
		}

		private void EnterPortNumber_Click(object sender, DialogClickEventArgs e)
		{
			this.txtPortNumber.RequestFocus();
		}

		private void EnterServer_Click(object sender, DialogClickEventArgs e)
		{
			this.txtServerAddress.RequestFocus();
		}

		private void EnterUser_Click(object sender, DialogClickEventArgs e)
		{
			this.txtUser.RequestFocus();
		}

		private void EnterPassword_Click(object sender, DialogClickEventArgs e)
		{
			this.txtPassword.RequestFocus();
		}
		private void EnterTenant_Click(object sender, DialogClickEventArgs e)
		{
			this.txtTenant.RequestFocus();
		}

		/// <summary>
		/// The request code tells the two transfers apart. A successful forced update installs the
		/// downloaded package and closes. A successful company request returns "CloseApplication"
		/// to the caller.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode == Resource.Id.btnForceProgramUpdate && resultCode == Result.Ok)
			{
				this.SetResult(Result.Ok);
				MobileAdvancedCommunications.InstallUpdate(this);
				Finish();
			}
			else if (requestCode == Resource.Id.btnSave && (int)resultCode == (int)Result.Ok)
			{
				Intent returnIntent = new Intent();
				returnIntent.PutExtra("CloseApplication", true);
				this.SetResult(Result.Ok, returnIntent);
				Finish();
			}
		}

		/// <summary>
		/// Because the activity is single-top, an intent aimed at it while it is on top is
		/// delivered here instead of creating a new instance. Package installer status results come
		/// back this way.
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			Bundle extras = intent.Extras;
			if (MobileAdvancedCommunications.PACKAGE_INSTALLED_ACTION.Equals(intent.Action))
			{
				// The installer's status code and message are read from the intent extras and
				// chosen between in the switch below.
				int status = extras.GetInt(PackageInstaller.ExtraStatus);
				string message = extras.GetString(PackageInstaller.ExtraStatusMessage);
				switch (status)
				{
					// The installer supplies the system confirmation screen in ExtraIntent, and
					// starting it lets the user approve the install.
					case (int)PackageInstallerStatus.PendingUserAction:
						// This app isn't privileged, so the user has to confirm the install.
						Intent confirmIntent = (Intent)extras.Get(Intent.ExtraIntent);
						this.StartActivity(confirmIntent);
						break;
					case (int)PackageInstallerStatus.Success:
						Toast.MakeText(this, Resource.String.InstallSucceeded, ToastLength.Long).Show();
						break;
					// Each failure status shares one message, in which string.Format fills in the
					// numeric status and the installer's message. Unknown codes get a message that
					// carries only the status.
					case (int)PackageInstallerStatus.Failure:
					case (int)PackageInstallerStatus.FailureAborted:
					case (int)PackageInstallerStatus.FailureBlocked:
					case (int)PackageInstallerStatus.FailureConflict:
					case (int)PackageInstallerStatus.FailureIncompatible:
					case (int)PackageInstallerStatus.FailureInvalid:
					case (int)PackageInstallerStatus.FailureStorage:
						Toast.MakeText(this, string.Format(GetString(Resource.String.InstallFailed), status, message), ToastLength.Long).Show();
						break;
					default:
						Toast.MakeText(this, string.Format(GetString(Resource.String.InstallFailedUnknown), status), ToastLength.Long).Show();
						break;
				}
			}
            else if(MobileAdvancedCommunications.PACKAGE_UNINSTALLED_ACTION.Equals(intent.Action))
            {
				int status = extras.GetInt(PackageInstaller.ExtraStatus);
				string message = extras.GetString(PackageInstaller.ExtraStatusMessage);
                switch (status)
                {
                    case (int)PackageInstallerStatus.PendingUserAction:
                        // This app isn't privileged, so the user has to confirm the uninstall.
                        Intent confirmIntent = (Intent)extras.Get(Intent.ExtraIntent);
                        this.StartActivity(confirmIntent);
                        break;
					// After a successful uninstall, InstallMapping goes on with the next step.
					// Other statuses after an uninstall are ignored.
					case (int)PackageInstallerStatus.Success:
						// App uninstalled successfully, continue publish
						Utilities.MappingInstall.InstallMapping(this);
						break;
                    default:
                        break;
                }
            }
		} 

		/// <summary>
		/// Decrypts with fixed passphrase, salt, hash name, iteration count, IV and key size, so a
		/// value decrypts only if it was encrypted with the same parameters.
		/// </summary>
		private string DecryptPassword(string encrypted)
		{
			encrypted = AdvComms.SymetricEncryption.Decrypt(encrypted, "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "PLACEHOLDER_IV16", 256);
			return encrypted;
		}
	}

	/// <summary>
	/// Spinner adapter over a list of server address strings. It uses each entry's position as its
	/// id.
	/// </summary>
	public class SocketServerAdapater : BaseAdapter<string>
	{
		List<string> servers;
		Activity activity;
		public SocketServerAdapater(Activity activity, List<string> serverList)
		{
			this.activity = activity;
			servers = serverList;
		}

		public override string this[int position] => servers[position];

		public override int Count => servers.Count;

		public override long GetItemId(int position)
		{
			return position;
		}

		public int GetItemPosition(string value)
        {
			// Finds the first exact, case-sensitive match and returns -1 when there is none.
			return servers.FindIndex(data => data == value);
        }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView; // re-use an existing view, if one is available
			if (view == null) // otherwise create a new one
				view = activity.LayoutInflater.Inflate(Resource.Layout.SpinnerItem, parent, false);

			// A recycled view is reused as long as it is a SpinnerItem layout holding
			// txtItemOption. Only its text is replaced.
			view.FindViewById<TextView>(Resource.Id.txtItemOption).Text = servers[position];
			return view;
		}
	}
}
