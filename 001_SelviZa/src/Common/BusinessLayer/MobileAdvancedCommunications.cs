// The screens name the transfer TransferActivity runs (its "TransferType" int extra) TransferType alone.
global using TransferType = SelviZa.Common.BusinessLayer.MobileAdvancedCommunications.TransferType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Newtonsoft.Json;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;
using SelviZa.Utilities;

namespace SelviZa.Common.BusinessLayer
{
    /// <summary>
    /// Every transfer with the office, over SocketCommunications. Each call opens its own connection.
    /// The command words are written down once, at the top of stubs/OfficeServer/OfficeServer.cs:
    /// GET|what|args -> SIZE|bytes, then STRTTX (SENDNOW for RMLive) -> the raw bytes;
    /// PUT|what|bytes|args -> READY, then the raw bytes -> ACK|answer; VERB|args -> ACK|answer.
    /// </summary>
    public class MobileAdvancedCommunications
    {
        /// <summary>
        /// The transfer TransferActivity runs, passed as its "TransferType" int extra.
        /// </summary>
        public enum TransferType { Download, UploadAndDownload, UploadToday, UploadArchive1, UploadArchive2, UploadArchive3, UploadArchive4, UploadArchive5, SyncPublish, RequestCompany, UpdateDownload, DownloadMap, Normal }

        public static string PACKAGE_INSTALLED_ACTION => MappingInstall.PACKAGE_INSTALLED_ACTION;
        public static string PACKAGE_UNINSTALLED_ACTION => MappingInstall.PACKAGE_UNINSTALLED_ACTION;
        public static string EXTRAS_STATUS => PackageInstaller.ExtraStatus;
        public static string EXTRAS_STATUS_MESSAGE => PackageInstaller.ExtraStatusMessage;
        public const int STATUS_PENDING_USER_ACTION = -1;
        public const int STATUS_SUCCESS = 0;
        public const int STATUS_FAILURE = 1;
        public const int STATUS_FAILURE_BLOCKED = 2;
        public const int STATUS_FAILURE_ABORTED = 3;
        public const int STATUS_FAILURE_INVALID = 4;
        public const int STATUS_FAILURE_CONFLICT = 5;
        public const int STATUS_FAILURE_STORAGE = 6;
        public const int STATUS_FAILURE_INCOMPATIBLE = 7;

        private const string ZipPassword = "ZIP_PASSWORD_PLACEHOLDER";
        private static readonly ILogging Log = Logging.SetupLogging();
        private static readonly object officeLock = new object();
        private readonly BackgroundWorker worker;
        private readonly SelviZaActivity activity;

        public MobileAdvancedCommunications() : this(null, null) { }

        public MobileAdvancedCommunications(BackgroundWorker worker, SelviZaActivity activity)
        {
            this.worker = worker;
            this.activity = activity;
        }

        #region Files and versions

        /// <summary>
        /// Set when a download has swapped in a new data database.
        /// </summary>
        public static bool DownloadComplete { get; set; }

        private static string Personal => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        public static string ProgramUpdateFilename => Path.Combine(Personal, "MangoMobile-Aligned.apk");
        public static string InstallErrorLogFilename => Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "InstallErrorLog.txt");

        /// <summary>
        /// 0 is the live transaction database; 1 (the last upload) to 5 its archived copies.
        /// </summary>
        public static string ArchiveFileName(int archiveNumber)
        {
            return archiveNumber == 0 ? DataAccess.TransactionDatabaseFilePath : Path.Combine(Personal, "MangoMobileArch" + archiveNumber + ".db");
        }

        /// <summary>
        /// True unless a downloaded program update carries a newer versionName than the running one.
        /// </summary>
        public static bool IsCurrentProgramVersion()
        {
            string folder = Path.Combine(Personal, "Update");
            try
            {
                if (!File.Exists(ProgramUpdateFilename) || !MangoCompression.Utility.ExtractFile(ProgramUpdateFilename, "AndroidManifest.xml", folder))
                    return true;
                XElement manifest = XElement.Parse(new AndroidDecompress().decompressXML(File.ReadAllBytes(Path.Combine(folder, "AndroidManifest.xml"))));
                string update = manifest.Attributes().First(a => a.Name.LocalName == "versionName").Value;
                Context context = Application.Context;
                return new Version(update) <= new Version(context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName);
            }
            catch (Exception ex)
            {
                Log.Error(LoggingType.InstallError, "Reading the version of " + ProgramUpdateFilename, ex);
                return true;
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Installs the downloaded program through the package installer; its result comes back to
        /// the activity as PACKAGE_INSTALLED_ACTION. A mapping add-on that does not suit the new
        /// program is replaced first: it is uninstalled (the activity then installs the downloaded
        /// add-on on PACKAGE_UNINSTALLED_ACTION, and this again once that is installed).
        /// </summary>
        public static void InstallUpdate(Activity activity)
        {
            PackageInstaller.Session session = null;
            try
            {
                if (MappingInstall.CheckMappingInstall() && !MappingInstall.ValidateMappingVersion(false, true))
                {
                    MappingInstall.UnintsallMapping(activity);
                    return;
                }

                PackageInstaller installer = Application.Context.PackageManager.PackageInstaller;
                session = installer.OpenSession(installer.CreateSession(new PackageInstaller.SessionParams(PackageInstallMode.FullInstall)));
                using (Stream packageInSession = session.OpenWrite("package", 0, -1))
                using (Stream package = File.OpenRead(ProgramUpdateFilename))
                {
                    package.CopyTo(packageInSession);
                    session.Fsync(packageInSession);
                }
                Intent intent = new Intent(activity, activity.Class);
                intent.SetAction(PACKAGE_INSTALLED_ACTION);
                session.Commit(PendingIntent.GetActivity(activity, 0, intent, 0).IntentSender);
            }
            catch (Exception ex)
            {
                session?.Abandon();
                File.AppendAllText(InstallErrorLogFilename, System.Environment.NewLine + DateHelper.CurrentTime + " - Error Updating Mango Mobile " + ex.Message + System.Environment.NewLine + ex.StackTrace + System.Environment.NewLine);
            }
        }

        public static void DeleteMangoMobileAPK()
        {
            try
            {
                if (File.Exists(ProgramUpdateFilename))
                    File.Delete(ProgramUpdateFilename);
            }
            catch (Exception ex)
            {
                Log.Error(LoggingType.InstallError, "Error deleting the program update (.APK)!", ex);
            }
        }

        #endregion

        #region Transfers (TransferActivity)

        /// <summary>
        /// The route's data for today arrives as a new data database and is swapped in. The company
        /// download (first run) names the handheld's user instead of a route. A program update the
        /// office holds comes along, with the mapping add-on it needs.
        /// </summary>
        public bool DownloadRouteData(bool company)
        {
            string newDatabase = Path.Combine(Personal, "MangoMobileDownload.db");
            string date = DateHelper.CurrentTime.ToString("yyyyMMdd");
            bool received = WithOffice(comms =>
                GetFile(comms, company ? Join("COMPANY", DataAccess.HandheldClassSettings.SocketUser, date) : Join("ROUTE", Route, date), newDatabase)
                && ((GetFile(comms, "PROGRAM", ProgramUpdateFilename) && GetFile(comms, "MAP", MappingInstall.MappingInstallFile)) || true), false);
            if (!received || !DataAccess.LoadNewDatabase(newDatabase))
                return false;
            DownloadComplete = true;
            Status(Resource.String.DownloadComplete);
            return true;
        }

        /// <summary>
        /// Sends TransactionUpload.zip holding the transaction database of archive 0 (today) to 5,
        /// with the logs. Today's database is then archived as 1 (1..4 move up to 2..5) and cleared.
        /// </summary>
        public bool UploadTransactions(int archiveNumber, string route, DateTime routeDate)
        {
            string database = ArchiveFileName(archiveNumber);
            string zip = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "TransactionUpload.zip");
            if (archiveNumber == 0)
            {
                // The archive describes its day through its own TodaysRoute row.
                TodaysRoute todaysRoute = DataAccess.TodaysRouteSettings;
                long id = todaysRoute.ID;
                DataAccess.TransactionDatabase.DeleteAll<TodaysRoute>();
                DataAccess.TransactionDatabase.Insert(todaysRoute);
                todaysRoute.ID = id;
            }
            List<string> files = new List<string> { database };
            if (DataAccess.TransferLogsDuringUpload)
                files.AddRange(new[] { DataAccess.LoggingAppDatabasePath, DataAccess.LoggingCommsDatabasePath }.Where(File.Exists));
            if (!MangoCompression.Utility.CompressFiles(zip, Path.GetDirectoryName(database), files.ToArray(), ZipPassword))
            {
                Status(Resource.String.UploadFailed_FailedToZipFile);
                return false;
            }
            if (WithOffice(comms => PutFile(comms, zip, "TRANSACTIONS", route, routeDate.ToString("yyyyMMdd"), archiveNumber), null) == null)
            {
                Status(Resource.String.UploadFailed_Response);
                return false;
            }
            if (archiveNumber == 0)
            {
                File.Delete(ArchiveFileName(5));
                for (int n = 4; n >= 1; n--)
                    if (File.Exists(ArchiveFileName(n)))
                        File.Move(ArchiveFileName(n), ArchiveFileName(n + 1));
                File.Copy(database, ArchiveFileName(1));
                DataAccess.ClearTransactionDatabase();
                DataAccess.TodaysRouteSettings.Uploaded = true;
                DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
            }
            Status(Resource.String.UploadComplete);
            return true;
        }

        /// <summary>
        /// The program update (and the mapping add-on, when the office holds one).
        /// </summary>
        public bool DownloadProgramUpdate()
        {
            Status(Resource.String.DownloadingProgramUpdate);
            return WithOffice(comms => GetFile(comms, "PROGRAM", ProgramUpdateFilename) && (GetFile(comms, "MAP", MappingInstall.MappingInstallFile) || true), false);
        }

        public bool DownloadMap() => WithOffice(comms => GetFile(comms, "MAP", MappingInstall.MappingInstallFile), false);

        #endregion

        #region RMLive and the other office requests

        public bool SendLoginInformation()
        {
            TodaysRoute todaysRoute = DataAccess.TodaysRouteSettings;
            return Send(Join("LOGIN", Route, todaysRoute.DriverEmployeeInitials, todaysRoute.DeviceID, todaysRoute.DeviceType, todaysRoute.DeviceAndroidAPI, Stamp(todaysRoute.FirstLogin)));
        }

        public bool SendCMCMessage(string routeId, string templateCode) => Send(Join("CMC", routeId, templateCode));
        public bool SendOrderAcceptance(string fileNameStem, string orderNumber) => Send(Join("ACCEPT", Route, fileNameStem, orderNumber));
        public bool SendOrderETA(string fileNameStem, string eta) => Send(Join("ETA", Route, fileNameStem, eta));
        public bool SendOrderRejection(string fileNameStem, string reasonCode) => Send(Join("REJECT", Route, fileNameStem, reasonCode));
        public bool SendOptimizationStatus(string initials, string fileNameStem, string status) => Send(Join("OPTSTATUS", Route, initials, fileNameStem, status));
        public bool EmailInvoice(string invoiceKey, DateTime date, string email) => Send(Join("EMAIL", Route, invoiceKey, date.ToString("yyyyMMdd"), email));
        public bool EmailPropaneInspection(string inspectionGuid, string email) => Send(Join("EMAILINSPECTION", Route, inspectionGuid, email));

        public bool SendMessageReply(string fileNameStem, string initials, string text, string headerKey, DateTime? readTime)
        {
            return Send(Join("REPLY", Route, fileNameStem, initials, headerKey, Stamp(readTime), text));
        }

        public bool SendGPS(TransactionGPS gps)
        {
            return Send(Join("GPS", Route, DataAccess.TodaysRouteSettings.TruckNumber, gps.Latitude, gps.Longitude, gps.Speed, gps.Bearing, Stamp(gps.DateTime), gps.DeviceId));
        }

        public bool UploadRouteSequence(List<RouteSequence> sequence) => PutJson("SEQUENCE", sequence) != null;

        /// <summary>
        /// Returns the CalendarIds the office took.
        /// </summary>
        public List<string> UploadOffRouteScheduledStops(List<ScheduledStop> stops)
        {
            string answer = PutJson("OFFROUTE", stops.Select(d => new { d.CalendarId, d.CalendarType, d.RouteId, d.CustomerStopID, d.SequenceNumber, d.TicketNumber, d.DeliveryDate }));
            return answer == null ? new List<string>() : answer.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Sends the *_RMLive.db files in one zip (its name in fileName) and deletes them once taken.
        /// </summary>
        public int UploadRMLive(ref string fileName, List<string> files)
        {
            string zip = fileName = Path.Combine(Personal, "RMLive_" + DateHelper.CurrentTime.ToString("yyyyMMddHHmmss") + ".zip");
            bool sent = MangoCompression.Utility.CompressFiles(zip, Personal, files.ToArray(), ZipPassword)
                        && WithOffice(comms => PutFile(comms, zip, "RMLIVE", Route), null) != null;
            File.Delete(zip);
            if (!sent)
                return 0;
            files.ForEach(File.Delete);
            return files.Count;
        }

        public bool DownloadMessages(string messagePath) => DownloadFiles("MESSAGES", messagePath);
        public bool DownloadOrders(string orderPath) => DownloadFiles("ORDERS", orderPath);

        /// <summary>
        /// The route's load orders the office holds (.lod files), imported at once, so the screen
        /// refreshed after this shows them.
        /// </summary>
        public bool RefreshLoadOrderData() => DownloadFiles("LOADORDERS", DataAccess.OrderPath) && Directory.GetFiles(DataAccess.OrderPath, "*.lod").Count(RMLive.ProcessLoadOrder) > 0;

        /// <summary>
        /// Office-to-driver messages, added to the MDMMessagingDetail table.
        /// </summary>
        public bool DownloadMDMMessages()
        {
            List<MDMMessagingDetail> messages = GetJson<List<MDMMessagingDetail>>("MDM");
            if (messages == null)
                return false;
            DataAccess.Database.CreateTable<MDMMessagingDetail>();
            DataAccess.Database.InsertAll(messages);
            return true;
        }

        public IEnumerable<RouteSequence> GetRouteSequence() => GetJson<List<RouteSequence>>("SEQUENCE") ?? new List<RouteSequence>();
        public IEnumerable<TruckLocation> GetTrucksGPS() => GetJson<List<TruckLocation>>("TRUCKS") ?? new List<TruckLocation>();

        public OptimizeRemainingStops OptimizeStops(OptimizeRemainingStops stops)
        {
            string file = Path.Combine(Personal, "Optimize.json");
            File.WriteAllText(file, JsonConvert.SerializeObject(stops));
            try
            {
                return WithOffice(comms => PutFile(comms, file, "OPTIMIZE", Route) != null && GetFile(comms, Join("OPTIMIZED", Route), file, true)
                                           ? JsonConvert.DeserializeObject<OptimizeRemainingStops>(File.ReadAllText(file)) : null, null);
            }
            finally
            {
                File.Delete(file);
            }
        }

        #endregion

        #region Protocol

        private static string Route => DataAccess.TodaysRouteSettings?.RouteCode ?? "";

        private static string Stamp(DateTime? time) => time.HasValue ? time.Value.ToString("yyyyMMddHHmmss") : "";

        private static string Join(params object[] fields) => string.Join("|", fields.Select(d => Convert.ToString(d, CultureInfo.InvariantCulture)));

        private void Status(int resourceId)
        {
            if (worker != null && activity != null)
                worker.ReportProgress(0, new StatusData(activity.GetString(resourceId), true));
        }

        /// <summary>
        /// Runs work on a new connection to the office, which is closed (QUITTX) afterwards. One
        /// conversation at a time: ARC74 keeps its cipher state in statics.
        /// </summary>
        private T WithOffice<T>(Func<SocketCommunications, T> work, T failed)
        {
            lock (officeLock)
            {
                SocketCommunications comms = new SocketCommunications(activity, worker);
                try
                {
                    return comms.Connect() ? work(comms) : failed;
                }
                catch (Exception ex)
                {
                    Log.Error(LoggingType.Communications, "Transfer with the office failed", ex);
                    return failed;
                }
                finally
                {
                    comms.Dispose();
                }
            }
        }

        private static string Ask(SocketCommunications comms, string request)
        {
            string reply = "";
            if (comms.SendPacket(request))
                comms.ReceivePacket(ref reply, 120);
            return reply;
        }

        private bool Send(string request) => WithOffice(comms => Ask(comms, request).StartsWith("ACK"), false);

        /// <summary>
        /// GET|request -> SIZE|bytes; a size above 0 is then fetched into fileName.
        /// </summary>
        private static bool GetFile(SocketCommunications comms, string request, string fileName, bool rmLive = false)
        {
            string[] reply = Ask(comms, "GET|" + request).Split('|');
            int size;
            if (reply[0] != "SIZE" || reply.Length < 2 || !int.TryParse(reply[1], out size) || size <= 0)
                return false;
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            return comms.ReceiveFile(size, fileName, rmLive);
        }

        /// <summary>
        /// PUT|what|bytes|args -> READY; the file's bytes -> ACK|answer. Returns the answer, or null
        /// when the office did not take the file.
        /// </summary>
        private static string PutFile(SocketCommunications comms, string fileName, string what, params object[] args)
        {
            string reply = "";
            if (Ask(comms, Join(new object[] { "PUT", what, new FileInfo(fileName).Length }.Concat(args).ToArray())) != "READY" || !comms.SendFile(fileName))
                return null;
            comms.ReceivePacket(ref reply, 120);
            return reply.StartsWith("ACK") ? reply.Substring(Math.Min(4, reply.Length)) : null;
        }

        private string PutJson(string what, object data)
        {
            string file = Path.Combine(Personal, what + ".json");
            File.WriteAllText(file, JsonConvert.SerializeObject(data));
            try
            {
                return WithOffice(comms => PutFile(comms, file, what, Route), null);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private T GetJson<T>(string what) where T : class
        {
            string file = Path.Combine(Personal, what + ".json");
            try
            {
                return WithOffice(comms => GetFile(comms, Join(what, Route), file, true), false) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : null;
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The office's files (a zip) unpacked into folder, which is made first; false when it had none.
        /// </summary>
        private bool DownloadFiles(string what, string folder)
        {
            Directory.CreateDirectory(folder);
            string zip = Path.Combine(Personal, what + ".zip");
            try
            {
                return WithOffice(comms => GetFile(comms, Join(what, Route), zip, true), false) && MangoCompression.Utility.ExtractAll(zip, folder, ZipPassword);
            }
            finally
            {
                File.Delete(zip);
            }
        }

        #endregion
    }
}
