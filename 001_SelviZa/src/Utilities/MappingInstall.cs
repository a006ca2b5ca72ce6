/*
 * Manages a companion mapping package. It checks whether that package is installed, compares
 * version meta-data, installs it from a local APK through a PackageInstaller session and
 * uninstalls it after user confirmation. Version checks apply only on Android M and later; below
 * that, validation reports valid and the version getters return empty. Install and uninstall
 * outcomes reach the calling activity through a PendingIntent that relaunches its class with a
 * custom action. The APK path in the personal folder and the static NeedToInstallMapping flag are
 * the state shared with callers.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.App;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;
using SelviZa.Common.BusinessLayer;
using System.Xml.Linq;
using MangoCompression;
using Java.Lang;
using Android.Runtime;

namespace SelviZa.Utilities
{
	public static class  MappingInstall
	{
		public static string MappingPackage
		{
			get { return "com.priredex.mobile.mapping";}
		}

		public static string MappingActivity
		{
			get { return "com.priredex.mobile.mapping.MappingMap";}
		}

		public static string MappingInstallFile
		{
			get { return System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "MangoMapping-Aligned.apk"); }
		}

		public static string PACKAGE_INSTALLED_ACTION {
			get{ return "com.priredex.mango.mobile.SESSION_API_PACKAGE_INSTALLED"; }
		}

		public static string PACKAGE_UNINSTALLED_ACTION {
			get{ return "com.priredex.mango.mobile.SESSION_API_PACKAGE_UNINSTALLED"; }
		}

		/// <summary>
		/// In the code shown, this flag is only written by DeleteMangoMappingAPK, which clears it.
		/// </summary>
		public static bool NeedToInstallMapping { get; set; }

		/// <summary>
		/// Installation is detected by whether GetPackageInfo throws; any exception, such as an
		/// unknown package name, yields false.
		/// </summary>
		public static bool CheckMappingInstall()
		{
			bool installed = false;
			try
			{
				Android.App.Application.Context.PackageManager.GetPackageInfo(MappingPackage, (PackageInfoFlags)PackageInfoFlags.Activities);
				installed = true;
			}
			catch (System.Exception)
			{
			}
			return installed;
		}

		/// <summary>
		/// On M and later, forceUpdate or a missing package returns false. Otherwise the installed
		/// version is compared either with the update APK's manifest (readInstallApk) or with this
		/// app's own meta-data.
		/// </summary>
		public static bool ValidateMappingVersion(bool forceUpdate = false, bool readInstallApk = false)
		{
			bool isValid = false;
			if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M)
			{
				if (!forceUpdate && CheckMappingInstall())
				{
					if (readInstallApk)
					{
						// The extracted manifest goes to the external storage root, and the
						// finally block deletes it whether or not parsing succeeds.
						string OutputFile = System.IO.Path.Combine (Android.OS.Environment.ExternalStorageDirectory.ToString (), "AndroidManifest.xml");
						if (MangoCompression.Utility.ExtractFile (MobileAdvancedCommunications.ProgramUpdateFilename, "AndroidManifest.xml", Android.OS.Environment.ExternalStorageDirectory.ToString (), "")) {
							try {
								byte[] xml = System.IO.File.ReadAllBytes (OutputFile);
								// APK manifests are stored as binary XML, so they are converted to
								// text before XElement can parse them.
								string xmlString = new AndroidDecompress ().decompressXML (xml);

								XElement doc = XElement.Parse (xmlString);
								// Takes the value attribute of the first meta-data child of
								// application whose name attribute matches the version key.
								var mangoMappingMetaData = doc.Element ("application").Elements ()
									.Where (el => el.Name == "meta-data" && el.Attribute ("name") != null && el.Attribute ("name").Value == "MangoMappingVersion")
									.Select (el => el.Attribute ("value")).FirstOrDefault ();
								// A missing or blank value leaves isValid false, so the mapping
								// counts as out of date.
								if (mangoMappingMetaData != null && !string.IsNullOrWhiteSpace (mangoMappingMetaData.Value)) {
									isValid = (mangoMappingMetaData.Value == InstalledMappingVersion);
								}
							} catch (System.Exception ex) {
								var logging = Common.BusinessLayer.Interface.Logging.SetupLogging ();
								logging.Error (Data.Enum.LoggingType.MangoUpdate, "Reading " + MobileAdvancedCommunications.ProgramUpdateFilename + ".apk Manifest!", ex);
							} finally {
								System.IO.File.Delete (OutputFile);
							}
						}

					}
					else
					{
						if (MappingVersion == InstalledMappingVersion)
						{
							isValid = true;
						}
					}
				}
			}
			else
			{
				isValid = true;
			}
			return isValid;
		}

		/// <summary>
		/// A package without a meta-data bundle makes MetaData null; the resulting exception is
		/// caught and an empty string is returned.
		/// </summary>
		public static string InstalledMappingVersion
		{
			get
			{
                string version = "";
                try
                {
                    if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M && CheckMappingInstall())
                    {
                        version = Android.App.Application.Context.PackageManager.GetApplicationInfo(MappingPackage, Android.Content.PM.PackageInfoFlags.MetaData).MetaData.GetString("MangoMappingVersion", "");
                    }
                }
                catch (System.Exception)
				{
				}
				return version;
			}
		}

		/// <summary>
		/// Reads the same meta-data key from this app's own manifest, giving the mapping version
		/// this build expects.
		/// </summary>
		public static string MappingVersion
		{
			get
			{
                string version = "";
                try
                {
                    if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M)
                    {
                        version = Android.App.Application.Context.PackageManager.GetApplicationInfo(Android.App.Application.Context.PackageName, Android.Content.PM.PackageInfoFlags.MetaData).MetaData.GetString("MangoMappingVersion", "");
                    }
                }
                catch (System.Exception)
				{
				}
				return version;
			}
		}

		/// <summary>
		/// Unlike InstalledMappingVersion, this returns the package's VersionName rather than its
		/// meta-data value.
		/// </summary>
		public static string MappingAPKVersion
		{
			get
			{
                string version = "";
                try
                {
                    if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M && CheckMappingInstall())
                    {
                        PackageInfo Packageinfo = (PackageInfo)Android.App.Application.Context.PackageManager.GetPackageInfo(MappingPackage, PackageInfoFlags.Activities);
                        version = Packageinfo.VersionName;
                    }
                }
                catch (System.Exception)
				{
				}
				return version;
			}
		}

		/// <summary>
		/// Uninstalling starts only when OK is pressed; dismissing the dialog any other way does
		/// nothing.
		/// </summary>
		public static void UnintsallMapping(Context context)
		{
			new Android.App.AlertDialog.Builder(context).SetTitle(Resource.String.mappingRequiredTitle).SetMessage(Resource.String.mappingRequiredMessage)
				.SetPositiveButton(Resource.String.buttonOK, (sender, args) =>
					{
						// Targeting the caller's own activity class means the uninstall result
						// relaunches that activity with PACKAGE_UNINSTALLED_ACTION.
						Intent intent = new Intent(context, context.Class);
						intent.SetAction(PACKAGE_UNINSTALLED_ACTION);

						PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, intent, 0);
						Android.App.Application.Context.PackageManager.PackageInstaller.Uninstall(MappingPackage, pendingIntent.IntentSender);
					}).Create().Show();

		}

		public static void InstallMapping(Context context)
		{

			PackageInstaller packageInstaller = Android.App.Application.Context.PackageManager.PackageInstaller;
			PackageInstaller.Session session = null;
			try {
				// Marks the APK file readable before the session reads it through the content
				// resolver.
				Java.Lang.Runtime.GetRuntime ().Exec (
					new string[] { "chmod", "755", MappingInstallFile });

				// With a null context, nothing beyond the chmod happens and no error is raised.
				if (context != null) {
					PackageInstaller.SessionParams sessionParams = new PackageInstaller.SessionParams (
						                                               PackageInstallMode.FullInstall);

					// Need to clean up all ABANDON sessions
					foreach (PackageInstaller.SessionInfo sessionInfo in packageInstaller.AllSessions) {
						try {
							session = packageInstaller.OpenSession (sessionInfo.SessionId);
							session.Abandon ();
						} catch {
						}
					}
					// Resets the variable so the catch block cannot abandon one of the old
					// sessions.
					session = null;

					int sessionId = packageInstaller.CreateSession (sessionParams);
					session = packageInstaller.OpenSession (sessionId);

					Android.Net.Uri packageURI = Android.Net.Uri.FromFile (new Java.IO.File (MappingInstallFile));
					// The whole APK is written as one entry named "package", from offset 0, with
					// -1 for an unknown length.
					System.IO.Stream packageInSession = session.OpenWrite ("package", 0, -1);
					System.IO.Stream packageIn = context.ContentResolver.OpenInputStream (packageURI);

					packageIn.CopyTo (packageInSession);

					// Sync down to disk and keep JVM close to release the APK objects
					session.Fsync (packageInSession);
					// Both streams are closed before Commit so the session holds the complete
					// written data.
					packageIn.Close ();
					packageInSession.Close ();
					System.GC.Collect ();
					System.GC.WaitForPendingFinalizers ();
					System.GC.Collect ();

					Intent intent = new Intent (context, context.Class);
					intent.SetAction (PACKAGE_INSTALLED_ACTION);
					// The extra lets the relaunched activity tell an install result apart from
					// other launches with this action.
					intent.PutExtra ("MappingInstall", true);

					PendingIntent pendingIntent = PendingIntent.GetActivity (context, 0, intent, 0);
					// Commit is asynchronous; success or failure arrives later through the
					// IntentSender, not through this method.
					session.Commit (pendingIntent.IntentSender);
				}
			} catch (System.Exception ex) {
				// Abandons a partly written session so it does not linger into the next install
				// attempt.
				if (session != null) {
					session.Abandon ();
				}

				// Failure details are appended to a text log on external storage, created if
				// absent, before the exception is rethrown to the caller.
				string ErrFile = System.IO.Path.Combine (Android.OS.Environment.ExternalStorageDirectory.ToString (), "InstallErrorLog.txt");
				if (!System.IO.File.Exists (ErrFile))
					System.IO.File.Create (ErrFile).Dispose ();
				System.IO.File.AppendAllText (ErrFile, System.Environment.NewLine);
				System.IO.File.AppendAllText (ErrFile, System.Environment.NewLine + DateHelper.CurrentTime.ToString () + " - Error Updating Mango Mobile " + ex.Message);
				System.IO.File.AppendAllText (ErrFile, System.Environment.NewLine);
				System.IO.File.AppendAllText (ErrFile, System.Environment.NewLine + ex.StackTrace);
				System.IO.File.AppendAllText (ErrFile, System.Environment.NewLine);

				throw ex;
			}
		}

		public static void DeleteMangoMappingAPK()
		{
			try
			{
                // The flag is cleared before deletion, so it stays false even if deleting the file
                // fails.
                NeedToInstallMapping = false;
                if (System.IO.File.Exists (MappingInstallFile))
                {
					System.IO.File.Delete(MappingInstallFile);


                }
			}
			catch (System.Exception ex)
			{
				// Deletion errors are logged rather than rethrown, so callers never see a failure
				// here.
				var logging = Logging.SetupLogging();
				logging.Error(LoggingType.MangoUpdate, "Error deleting mapping update (.APK)!", ex);
			}
		}
	}

}
