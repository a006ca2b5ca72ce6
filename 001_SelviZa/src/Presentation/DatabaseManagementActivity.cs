/*
 * Lists the .db files found in the root of external storage and, when one is tapped, asks whether
 * to install it as the standard database or as the transaction database. Standard copies it to a
 * fixed file name in the app's personal folder and loads it from there. Transaction copies it to
 * the transaction database path and reconnects.
 */
using System;
using System.Linq;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace SelviZa.Presentation
{
	[Activity(Label = "@string/DatabaseManagementActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.DatabaseManagementActivity)]
	public class DatabaseManagementActivity : MangoMobileActivity 
	{
		private string[] files = new string[] {"http://dbhost.example/MangoMobile.db", 
			"http://dbhost.example/MangoMobile_AD.db", 
			"http://intranet.example/MangoMobile.db",
			"http://intranet.example/MangoMobile_AD.db",
			"http://dbhost.example/MangoMobile_AD_receipt1.db",
			"http://dbhost.example/MangoMobile_AD_receipt2.db",
			"http://dbhost.example/MangoMobile_AD_receipt3.db",
			"http://dbhost.example/MangoMobile_DELORDER.db",
			"http://dbhost.example/MangoMobile_AD_coord.db"
			
		};

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.DatabaseManagementActivity);

			// The initial array is replaced here, so the list and the click handler both index
			// this directory listing, and the positions match because the adapter is built from
			// the same array.
			files = Directory.GetFiles(Android.OS.Environment.ExternalStorageDirectory.ToString(), "*.db");
			ListView lstDatabaseFiles = FindViewById<ListView>(Resource.Id.lstDatabaseFiles);

			lstDatabaseFiles.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, files);
			lstDatabaseFiles.ItemClick += lstDatabaseFiles_ItemClick;
		}

		private void lstDatabaseFiles_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			//load listview element from files array
			string file = files[e.Position];

			Dialog dialog = new AlertDialog.Builder(this)

	   .SetMessage("Select Database Type")

	   .SetPositiveButton("Standard", (s, dialogEventArgs) =>
	   {
		   string targetFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "NewMangoMobile.db");

		   // The copy overwrites any earlier file of that name, so each pick replaces the previous
		   // standard database before it is loaded.
		   System.IO.File.Copy(file, targetFile, true);

		   SelviZa.Common.DataLayer.Utility.DataAccess.LoadNewDatabase(targetFile);
	   })

	   .SetNegativeButton("Transaction", (s, dialogEventArgs) =>
	   {
		   System.IO.File.Copy(file, SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabaseFilePath, true);

		   SelviZa.Common.DataLayer.Utility.DataAccess.ConnectTransactionDatabase();
	   })

	   .Create();

			dialog.Show();
		}
	}
}
