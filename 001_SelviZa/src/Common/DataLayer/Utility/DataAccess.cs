/*
 * Keeps the app's open data, transaction and inventory databases as static state, along with the
 * branch, handheld and route settings read from the data database. The static constructor creates
 * one instance, and that instance's constructor opens the databases from files under MyDocuments.
 * If the data database file is missing or fails to open, it falls back to default settings objects
 * instead. LoadNewDatabase and DownloadNewDatabase replace the data database, wipe transaction and
 * inventory data, make sure the two logging databases exist and reload the settings.
 * RestoreTempTransactionFiles keeps or deletes leftover .tmp transaction files. Log filters
 * entries by the handheld settings and writes them to the communications or application logging
 * database, depending on the entry type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

using Android.App;

using SQLite;

namespace SelviZa.Common.DataLayer.Utility
{
    public class DataAccess
    {
        #region Constructors

        /// <summary>
        /// The single instance built by the static constructor; its constructor does the real
        /// start-up work by filling the static fields below.
        /// </summary>
        protected static DataAccess da;
        /// <summary>
        /// Set once by the instance constructor from the path properties;
        /// ConnectTransactionDatabase and ConnectInventoryDatabase open whatever these hold.
        /// </summary>
        protected static string dataDatabaseLocation;
        protected static string transactionDatabaseLocation;
        protected static string inventoryDatabaseLocation;

        protected static string loggingAppDatabaseLocation;
        protected static string loggingCommsDatabaseLocation;

        /// <summary>
        /// Shared connections used by the whole app. The transaction and inventory connections are
        /// only opened at start-up when the data database file exists, so all three can still be
        /// null when nothing has been downloaded yet.
        /// </summary>
        protected static MangoDatabase database = null;
        protected static MangoDatabase transactionDatabase = null;
        protected static MangoDatabase inventoryDatabase = null;

        /// <summary>
        /// Settings rows read from the data database. Once the instance constructor finishes, all
        /// three are non-null: either loaded rows or freshly created default objects.
        /// </summary>
        protected static HandheldClass handheldClass = null;
        protected static Branch branch = null;
        protected static TodaysRoute todaysRoute = null;

        /// <summary>
        /// Runs once, before the first use of any static member, so even reading a path property
        /// opens the databases on first touch.
        /// </summary>
        static DataAccess()
        {
            da = new DataAccess();
        }

        #endregion

        public enum DebugProgrammer { None, Frank, Chris, Cameron, Talvalor }
        public static DebugProgrammer Debugger = DebugProgrammer.None;

        #region Properties

        public static MangoDatabase Database { get { return database; } }
        public static MangoDatabase TransactionDatabase { get { return transactionDatabase; } }
        public static MangoDatabase InventoryDatabase { get { return inventoryDatabase; } }
        public static HandheldClass HandheldClassSettings { get { return handheldClass; } }
        public static Branch BranchSettings { get { return branch; } }
        /// <summary>
        /// Re-reads the route lazily. The cached route is replaced whenever it is missing or has a
        /// blank route code or driver initials, such as the default object created when no data
        /// database was available.
        /// </summary>
        public static TodaysRoute TodaysRouteSettings
        {
            get
            {
                if ((todaysRoute == null) ||
                    (String.IsNullOrWhiteSpace(todaysRoute.RouteCode)) ||
                    (String.IsNullOrWhiteSpace(todaysRoute.DriverEmployeeInitials)))
                {
                    // With no data database open, the cached route is returned unchanged, which
                    // may be an incomplete default.
                    if (database != null)
                    {
                        // FirstOrDefault gives null on an empty table, so callers of this property
                        // can receive null after this reload.
                        todaysRoute = Database.Table<TodaysRoute>().FirstOrDefault();
                    }
                }

                return todaysRoute;
            }
        }
        /// <summary>
        /// Directories for order and message files; ClearFiles deletes both trees recursively.
        /// </summary>
        public static string MessagePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Messages");
        public static string OrderPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Orders");
        // Transfer log option switch
        public static bool TransferLogsDuringUpload = true;

        /// <summary>
        /// Gets the Xamarin Insights key.
        /// </summary>
        /// <value>The Xamarin Insights key</value>
        public static string XamarinInsightsKey { get { return "YOUR_XAMARIN_INSIGHTS_KEY"; } }

        /// <summary>
        /// Gets a value indicating whether we use discount price lists by group.  This is calculated and cached the first time it is needed as a performance optimization
        /// </summary>
        /// <value><c>true</c> if [use discount price lists by group]; otherwise, <c>false</c>.</value>
        private static bool? useDiscountPriceListsByGroup = null;

        /// <summary>
        /// True when at least one AdvancedPricing row has DiscountByLineItem false. For example, a
        /// table with two rows, one false and one true, makes both this flag and
        /// UseDiscountPriceListsByLine true.
        /// </summary>
        public static bool UseDiscountPriceListsByGroup
        {
            get
            {
                // The table is counted only on the first read. After that the cached value is kept
                // for the life of the process; none of the load methods in this class clear it.
                if (!useDiscountPriceListsByGroup.HasValue)
                {
                    try {
                        // Any exception, including Database still being null, caches false, so a
                        // read before a database is open pins the flag at false.
                        useDiscountPriceListsByGroup = Database.Table<AdvancedPricing>().Count(d => d.DiscountByLineItem == false) > 0;
                    }
                    catch { useDiscountPriceListsByGroup = false; }
                }

                return useDiscountPriceListsByGroup.Value;
            }
        } // Property UseDiscountPriceListsByGroup

        /// <summary>
        /// Gets a value indicating whether we use discount price lists by line.  This is calculated and cached the first time it is needed as a performance optimization
        /// </summary>
        /// <value><c>true</c> if [use discount price lists by line]; otherwise, <c>false</c>.</value>
        private static bool? useDiscountPriceListsByLine = null;

        /// <summary>
        /// True when at least one AdvancedPricing row has DiscountByLineItem true. An empty table
        /// makes both this flag and the group flag false.
        /// </summary>
        public static bool UseDiscountPriceListsByLine
        {
            get
            {
                // Computed once and cached just like the group flag; a failure caches false
                // permanently.
                if (!useDiscountPriceListsByLine.HasValue)
                {
                    try
                    {
                        useDiscountPriceListsByLine = Database.Table<AdvancedPricing>().Count(d => d.DiscountByLineItem == true) > 0;
                    }
                    catch { useDiscountPriceListsByLine = false; }
                }

                return useDiscountPriceListsByLine.Value;
            }
        } // Property UseDiscountPriceListsByLine

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once through the static constructor. It tries to open the existing databases and
        /// otherwise installs default settings so later code always finds settings objects.
        /// </summary>
        protected DataAccess()
        {
            dataDatabaseLocation = DataDatabaseFilePath;
            transactionDatabaseLocation = TransactionDatabaseFilePath;
            inventoryDatabaseLocation = InventoryDatabaseFilePath;
            loggingAppDatabaseLocation = LoggingAppDatabasePath;

            // With no data database file, nothing is opened here and the defaults branch below
            // takes over.
            if (File.Exists(dataDatabaseLocation))
            {
                // These connections are opened before the try block, so an exception from them is
                // not handled by the catch below and leaves the constructor.
                ConnectTransactionDatabase();
                ConnectInventoryDatabase();
                try
                {
                    database = new MangoDatabase(dataDatabaseLocation, MangoDatabase.DatabaseType.Data, true);

                    TodaysRoute temp = database.Table<TodaysRoute>().FirstOrDefault();
                    // The logging database is opened with a true flag only when its file did not
                    // exist. In that case one Debug entry is inserted to mark its creation; an
                    // existing log file is left as is.
                    bool fileExists = File.Exists(LoggingCommsDatabasePath);
                    using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingCommsDatabasePath, MangoDatabase.DatabaseType.Logging, !fileExists))
                    {
                        if (!fileExists)
                        {
                            LogData log = new LogData();
                            log.Date = DateHelper.CurrentTime;
                            log.ErrorMessage = "";
                            log.Level = LoggingLevel.Debug;
                            log.Message = "Communications Log Database Created";
                            log.Source = "";
                            log.Type = LoggingType.System;
                            loggingDatabase.Insert(log);
                        }
                    }
                    // Same create-and-mark step for the application log file.
                    fileExists = File.Exists(LoggingAppDatabasePath);
                    using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingAppDatabasePath, MangoDatabase.DatabaseType.Logging, !fileExists))
                    {
                        if (!fileExists)
                        {
                            LogData log = new LogData();
                            log.Date = DateHelper.CurrentTime;
                            log.ErrorMessage = "";
                            log.Level = LoggingLevel.Debug;
                            log.Message = "Application Log Database Created";
                            log.Source = "";
                            log.Type = LoggingType.System;
                            loggingDatabase.Insert(log);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any open failure the data file is deleted and the connection dropped. The
                    // next start then finds no data file and uses defaults until a database is
                    // loaded again.
                    ILogging logging = Logging.SetupLogging();
                    logging.Error(LoggingType.System, "Error connecting to database!", ex);

                    if (database != null)
                    {
                        database.Close();
                    }
                    File.Delete(dataDatabaseLocation);
                    database = null;
                }
                // First needs at least one row in each of Branch, HandheldClass and TodaysRoute;
                // this step sits outside the try block above.
                if (database != null)
                {
                    branch = database.Table<Branch>().First();
                    handheldClass = database.Table<HandheldClass>().First();
                    todaysRoute = database.Table<TodaysRoute>().First();
                }
            }
            // Fallback when no data database is open: new default settings objects are created so
            // the property getters return non-null objects.
            if (database == null)
            {
                database = null;
                transactionDatabase = null;

                // These default socket and route values let the app start without a downloaded
                // data database.
                branch = new Branch();
                handheldClass = new HandheldClass();
                todaysRoute = new TodaysRoute();

                //Synch return settings
                handheldClass.SocketPassword = "123";
                handheldClass.SocketPort = 40001;
                handheldClass.SocketServer = "";
                handheldClass.AlternateSocketServer = "";
                handheldClass.ActiveSocketServer = "";
                todaysRoute.RouteMasterID = 0;
                todaysRoute.DriverEmployeeID = 0;
            }
        }

        #endregion

        /// <summary>
        /// Replaces the data database with the file at newDBFilename, which is moved, not copied.
        /// Returns false if any step throws.
        /// </summary>
        public static bool LoadNewDatabase(String newDBFilename)
        {
            bool blResult = true;

            try
            {
                //Clean up currenct data database (if there is one)
                if (database != null)
                {
                    database.Close();
                }
                if (File.Exists(DataDatabaseFilePath))
                {
                    // The old file is deleted first because File.Move does not overwrite an
                    // existing destination.
                    File.Delete(DataDatabaseFilePath);
                }

                //Swap in our new database from temp location
                File.Move(newDBFilename, DataDatabaseFilePath);
                // The new data database is opened with a false flag, unlike the true flag passed
                // when the constructor opens the existing file.
                database = new MangoDatabase(DataDatabaseFilePath, MangoDatabase.DatabaseType.Data, false);

                //Clean up current transaction / inventory data
                if (TransactionDatabase != null)
                {
                    // ClearTransactionDatabase deletes the transaction and inventory files, RMLive
                    // files and the order and message folders, then reconnects both databases. The
                    // Connect calls after these blocks leave fresh transaction and inventory
                    // connections open.
                    ClearTransactionDatabase();
                    TransactionDatabase.Close();
                }
                if (InventoryDatabase != null)
                {
                    ClearInventoryDatabase();
                    InventoryDatabase.Close();
                }
                // Runs even when both connections were null, so afterwards both databases are
                // connected whatever state they were in before.
                ConnectTransactionDatabase();
                ConnectInventoryDatabase();

                //Clean up hist and comms data
                if (File.Exists(LoggingAppDatabasePath))
                {
                    // A failed delete is logged and the method continues, so the recreate step
                    // below may then open the old log file.
                    try { File.Delete(LoggingAppDatabasePath); }
                    catch (Exception ex)
                    {
                        ILogging l = Logging.SetupLogging();
                        l.Error(LoggingType.System, "Error Deleting log file in LoadNewDatabase!", ex);
                    }
                }
                if (File.Exists(LoggingCommsDatabasePath))
                {
                    try { File.Delete(LoggingCommsDatabasePath); }
                    catch (Exception ex)
                    {
                        ILogging l = Logging.SetupLogging();
                        l.Error(LoggingType.System, "Error Deleting log file in LoadNewDatabase!", ex);
                    }
                }

                // Both logging databases are reopened with a true flag and always get a creation
                // entry, even when a delete above failed.
                using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingCommsDatabasePath, MangoDatabase.DatabaseType.Logging, true))
                {
                    LogData log = new LogData();
                    log.Date = DateHelper.CurrentTime;
                    log.ErrorMessage = "";
                    log.Level = LoggingLevel.Debug;
                    log.Message = "Communications Log Database Created";
                    log.Source = "";
                    log.Type = LoggingType.System;
                    loggingDatabase.Insert(log);
                }
                using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingAppDatabasePath, MangoDatabase.DatabaseType.Logging, true))
                {
                    LogData log = new LogData();
                    log.Date = DateHelper.CurrentTime;
                    log.ErrorMessage = "";
                    log.Level = LoggingLevel.Debug;
                    log.Message = "Application Log Database Created";
                    log.Source = "";
                    log.Type = LoggingType.System;
                    loggingDatabase.Insert(log);
                }

                //Get some essential data from the new database
                branch = database.Table<Branch>().First();
                // First throws on an empty table, which makes the method return false even though
                // the new data database is already in place.
                handheldClass = database.Table<HandheldClass>().First();
                todaysRoute = database.Table<TodaysRoute>().First();
            }
            catch (Exception ex)
            {
                // Errors surface only through the console and the false result. Steps finished
                // before the failure, such as deleting the old data file, are not undone.
                Console.WriteLine(ex.Message);
                blResult = false;
            }

            return blResult;
        } // Method LoadNewDatabase

        /// <summary>
        /// Cleans up and/or restores any temporary tran db files that may have been left around from a failed (or incomplete) export.
        /// If a successfull export is determined (Invoice/Invoice Detail has rows, or Inventory/Equipment has rows) then it will
        /// rename the file back to an unused .db tran and do nothing.  If a .tmp file is found and is determined not to be a completed
        /// export then it is deleted.
        /// </summary>
        internal static void RestoreTempTransactionFiles()
        {
            // Scans MyDocuments for files ending in _RMLive.tmp. Each one is either renamed to .db
            // or deleted, so none are left behind afterwards.
            try
            {
                //Get the .tmp file(s) to check for existance of a previous export
                string[] tempFileList = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "*_RMLive.tmp");
                // Directory.GetFiles returns an empty array when nothing matches, so in that case
                // the loop simply has no work to do.
                if ((tempFileList != null) && (tempFileList.Length > 0))
                {
                    foreach (String tempDatabaseFile in tempFileList)
                    {
                        //get last write time for each file... skip file if older than 3 days
                        bool recoverFile = false;
                        try
                        {
                            // Age is measured from the file's creation time to
                            // DateHelper.CurrentTime. For example, a file created 2 days ago is
                            // checked, while one created 4 days ago skips the check and ends up
                            // deleted.
                            DateTime writeTime = File.GetCreationTime(tempDatabaseFile);
                            TimeSpan span = DateHelper.CurrentTime - writeTime;
                            if (span < TimeSpan.FromDays(3))
                            {
                                //open .tmp file, verify it wrote data, if so then rename to .db, if not delete it
                                using (MangoDatabase tempDatabase = new MangoDatabase(tempDatabaseFile, MangoDatabase.DatabaseType.RMLive, false))
                                {
                                    if (tempDatabase != null)
                                    {
                                        if (Path.GetFileName(tempDatabaseFile).Substring(0, 1).Equals("I"))
                                        {
                                            // An inventory export counts as complete if any one of
                                            // these five tables has at least one row.
                                            recoverFile = (
                                                tempDatabase.Table<TransactionTruckInventory>().Count() > 0 ||
                                                tempDatabase.Table<TransactionTruckEquipmentStatus>().Count() > 0 ||
                                                tempDatabase.Table<TransactionTruckInventoryStatus>().Count() > 0 ||
                                                tempDatabase.Table<TransactionEquipmentLoad>().Count() > 0 ||
                                                tempDatabase.Table<LoadOrderDetail>().Count() > 0);
                                        }
                                        else
                                        {
                                            // An invoice export needs both header rows and detail
                                            // rows. Headers without any details cause the file to
                                            // be deleted.
                                            recoverFile = (
                                                tempDatabase.Table<TransactionInvoiceHeader>().Count() > 0 &&
                                                tempDatabase.Table<TransactionInvoiceDetail>().Count() > 0);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while opening or counting leaves recoverFile false, so
                            // that file is deleted below.
                            ILogging l = Logging.SetupLogging();
                            l.Error(LoggingType.System, "Error restoring temp trans file - " + tempDatabaseFile, ex);
                        }

                        if (recoverFile)
                        {
                            // ChangeExtension replaces only the final extension. For example,
                            // X_RMLive.tmp becomes X_RMLive.db, and that file is then no longer
                            // matched by this scan.
                            File.Move(tempDatabaseFile, Path.ChangeExtension(tempDatabaseFile, ".db"));
                        }
                        else
                        {
                            // Reached for old files, files whose check failed and files without
                            // the required rows.
                            File.Delete(tempDatabaseFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure outside a single file's check, such as in GetFiles, Move or Delete,
                // stops the whole scan and is only logged.
                ILogging l = Logging.SetupLogging();
                l.Error(LoggingType.System, "Error restoring temp trans files", ex);
            }
        }

        /// <summary>
        /// Downloads a data database from databaseName, wipes transaction data, opens the new file
        /// and reloads the settings. Any exception yields false.
        /// </summary>
        public static bool DownloadNewDatabase(String databaseName)
        {
            bool blResult = false;

            try
            {
                // The downloaded bytes are written to the same MyDocuments path that
                // DataDatabaseFilePath returns, overwriting the existing file.
                DownloadDatabase(databaseName);

                // This also deletes the inventory file and the order and message folders, and then
                // reconnects both databases.
                ClearTransactionDatabase();

                // dataDatabaseLocation was set by the instance constructor and points at the file
                // just written.
                database = new MangoDatabase(dataDatabaseLocation, MangoDatabase.DatabaseType.Data, true);

                // The logging databases are only created when missing here, unlike
                // LoadNewDatabase, which deletes and recreates them.
                bool fileExists = File.Exists(LoggingCommsDatabasePath);
                using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingCommsDatabasePath, MangoDatabase.DatabaseType.Logging, !fileExists))
                {
                    if (!fileExists)
                    {
                        LogData log = new LogData();
                        log.Date = DateHelper.CurrentTime;
                        log.ErrorMessage = "";
                        log.Level = LoggingLevel.Debug;
                        log.Message = "Communications Log Database Created";
                        log.Source = "";
                        log.Type = LoggingType.System;
                        loggingDatabase.Insert(log);
                    }
                }
                fileExists = File.Exists(LoggingAppDatabasePath);
                using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingAppDatabasePath, MangoDatabase.DatabaseType.Logging, !fileExists))
                {
                    if (!fileExists)
                    {
                        LogData log = new LogData();
                        log.Date = DateHelper.CurrentTime;
                        log.ErrorMessage = "";
                        log.Level = LoggingLevel.Debug;
                        log.Message = "Application Log Database Created";
                        log.Source = "";
                        log.Type = LoggingType.System;
                        loggingDatabase.Insert(log);
                    }
                }

                // First requires at least one row in each settings table; an empty table makes the
                // method return false.
                branch = database.Table<Branch>().First();
                handheldClass = database.Table<HandheldClass>().First();
                todaysRoute = database.Table<TodaysRoute>().First();
                blResult = true;
            }
            catch
            {
                // The exception is discarded without logging, so the false result is the only
                // signal.
                blResult = false;
            }

            return blResult;
        } // Method DownloadNewDatabase

        /// <summary>
        /// fileName must be an absolute URI, because the Uri constructor throws on a relative or
        /// malformed string.
        /// </summary>
        public static void DownloadDatabase(String fileName)
        {
            WebClient client = new WebClient();

            Uri uri = new Uri(fileName);

            // DownloadData blocks until the whole response is held in memory, and the file is
            // written only after the download completes.
            var bytes = client.DownloadData(uri);

            SaveData(bytes);
        }

        /// <summary>
        /// Downloads from the built-in default address into the data database path.
        /// </summary>
        public static void DownloadDatabase()
        {
            DownloadDatabase("http://storage.routefiles.example/MangoMobile.db");
        }

        /// <summary>
        /// WriteAllBytes creates the file or overwrites it completely.
        /// </summary>
        private static void SaveData(byte[] fileBytes)
        {
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobile.db"), fileBytes);
        }

        /// <summary>
        /// Writes a completed asynchronous download to the same data database path that SaveData
        /// uses.
        /// </summary>
        private static void webClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobile.db"), e.Result);
            }
        }

        /// <summary>
        /// Each path is rebuilt from MyDocuments on every access; all the databases live side by
        /// side in that folder.
        /// </summary>
        public static String DataDatabaseFilePath { get {return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobile.db"); } }
        public static String TransactionDatabaseFilePath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobileTransaction.db"); } }
        public static String InventoryDatabaseFilePath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobileInventory.db"); } }
        public static String TripSummaryDatabasePath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobileTripSummary.db"); } }
        public static String LoggingAppDatabasePath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobileLoggingApp.db"); } }
        public static String LoggingCommsDatabasePath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MangoMobileLoggingComms.db"); } }

        /// <summary>
        /// Connects the transaction database.
        /// </summary>
        internal static void ConnectTransactionDatabase()
        {
            // Replaces the static field without closing any previous connection, so callers close
            // the old one first, as ClearTransactionDatabase does.
            transactionDatabase = new MangoDatabase(transactionDatabaseLocation, MangoDatabase.DatabaseType.Transaction, true);
        }

        /// <summary>
        /// Connects the inventory database.
        /// </summary>
        internal static void ConnectInventoryDatabase()
        {
            inventoryDatabase = new MangoDatabase(inventoryDatabaseLocation, MangoDatabase.DatabaseType.Inventory, true);
        }

        /// <summary>
        /// Clears the inventory database.
        /// </summary>
        internal static void ClearInventoryDatabase()
        {
            // The inventory file is deleted only when it exists, and the connection is closed
            // before its file is removed.
            if (File.Exists(InventoryDatabaseFilePath))
            {
                InventoryDatabase.Close();
                File.Delete(InventoryDatabaseFilePath);
            }

            // Both connections are reopened, so afterwards the transaction field also points to a
            // new connection.
            ConnectTransactionDatabase();
            ConnectInventoryDatabase();
        }

        /// <summary>
        /// Clears the transaction database.
        /// </summary>
        internal static void ClearTransactionDatabase()
        {
            // Clean multiple RMLive database files
            if (File.Exists(TransactionDatabaseFilePath))
            {
                // All RMLive cleanup, including the list and .tmp files, happens only when the
                // transaction file exists.
                transactionDatabase.Close();
                File.Delete(TransactionDatabaseFilePath);
                // Each RMLive file is deleted on its own; a failure is logged and the loop moves
                // on to the next file.
                List<String> rmLiveDatabaseFileList = MangoDatabase.RMLiveFilesList();
                foreach (String rmLiveDatabaseFile in rmLiveDatabaseFileList)
                {
                    try
                    {
                        File.Delete(rmLiveDatabaseFile);
                    }
                    catch (Exception ex)
                    {
                        Logging.SetupLogging().Error(LoggingType.System, "Error deleting RMLive database in ClearTransactionDatabase [" + rmLiveDatabaseFile + "]", ex);
                    }
                }
                // Leftover .tmp export files are removed too, so RestoreTempTransactionFiles will
                // find nothing to recover afterwards.
                string[] tempDatabaseFile = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "*_RMLive.tmp");
                if ((tempDatabaseFile != null) && (tempDatabaseFile.Length > 0))
                {
                    foreach (String databaseFile in tempDatabaseFile)
                    {
                        try
                        {
                            File.Delete(databaseFile);
                        }
                        catch (Exception ex)
                        {
                            Logging.SetupLogging().Error(LoggingType.System, "Error deleting RMLive .tmp database in ClearTransactionDatabase [" + databaseFile + "]", ex);
                        }
                    }
                }
            }
            // The inventory file is deleted even when no transaction file existed.
            if (File.Exists(InventoryDatabaseFilePath))
            {
                inventoryDatabase.Close();
                File.Delete(InventoryDatabaseFilePath);
            }

            // The order and message folders are cleared whichever files existed.
            ClearFiles();

            // The connections are reopened after the deletes, so the shared fields never point to
            // connections whose files were just removed here.
            ConnectTransactionDatabase();
            ConnectInventoryDatabase();
        }

        /// <summary>
        /// Clears the orders and messages from previous export path variables.
        /// </summary>
        internal static void ClearFiles()
        {
            // Both folder deletes share one try block, so if deleting Orders throws, Messages is
            // not attempted. The error is logged as Critical instead of being thrown.
            try
            {
                if (Directory.Exists(OrderPath))
                {
                    Directory.Delete(OrderPath, true);
                }
                if (Directory.Exists(MessagePath))
                {
                    Directory.Delete(MessagePath, true);
                }
            }
            catch (Exception ex)
            {
                Log(LoggingLevel.Critical, LoggingType.Transfer, "Error clearing RMLive Order / Message folders", ex);
            }
        }

        /// <summary>
        /// Filters an entry by the handheld logging settings and stores it in a logging database
        /// picked by type. Any inner exception is then logged as a separate entry.
        /// </summary>
        internal static void Log(LoggingLevel level, LoggingType type, string message, Exception ex, bool sendToXamarinInsights = true)
        {
            // Because of operator precedence, this whole test is true only when handheld settings
            // exist and LogToDatabase is true; otherwise nothing is logged.
            if (HandheldClassSettings?.LogToDatabase ?? false || (HandheldClassSettings?.LogToDatabase ?? false && level == LoggingLevel.Critical))
            {
                // A Critical entry passes regardless of the other flags. Debug, Error and
                // Information entries each need their own flag, and for those levels a
                // Printing-type entry also needs LogPrinting.
                if (level == LoggingLevel.Critical ||
                    (((level == LoggingLevel.Debug && HandheldClassSettings.LogDebug) || (level == LoggingLevel.Error && HandheldClassSettings.LogErrors) || (level == LoggingLevel.Information && HandheldClassSettings.LogInfo))) &&
                    (HandheldClassSettings.LogPrinting || type != LoggingType.Printing))
                {
                    LogData log = new LogData();
                    log.Date = DateHelper.CurrentTime;
                    // With no exception, the error fields stay at their defaults and only the
                    // message, type and level are filled.
                    if (ex != null)
                    {
                        log.ErrorMessage = ex.Message;
                        log.Source = ex.Source;
                        log.StackTrace = ex.StackTrace;
                        log.TargetSite = (ex.TargetSite == null) ? "" : ex.TargetSite.ToString();
                    }
                    log.Message = message;
                    log.Type = type;
                    log.Level = level;

                    try
                    {
                        // Communication and Socket entries go to the communications log; every
                        // other type goes to the application log.
                        if (type == LoggingType.Communication || type == LoggingType.Socket)
                        {
                            if (sendToXamarinInsights && HandheldClassSettings.UseXamarinInsights)
                            {
                                Dictionary<string, string> extraInformation = new Dictionary<string, string>();
                                extraInformation.Add("CI Code", BranchSettings.CICode);
                                extraInformation.Add("Route Code", TodaysRouteSettings.RouteCode == null ? "N/A" : TodaysRouteSettings.RouteCode);
                                extraInformation.Add("Route Date", TodaysRouteSettings.DeliveryDate.ToShortDateString());
                                extraInformation.Add("Message", message);
                                extraInformation.Add("Type", type.ToString());
                                extraInformation.Add("Level", level.ToString());
                            
                                // Add build version and date to logging.
                                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                                String buildDate = "";
                                using (System.IO.StreamReader reader = new System.IO.StreamReader(Application.Context.ApplicationContext.Assets.Open("BuildDateTime.txt")))
                                {
                                    buildDate = reader.ReadToEnd();
                                }
                                String versionName = assembly.GetName().Version.ToString();
                                extraInformation.Add("Version", versionName + " / " + buildDate);

                            }
                            // Each entry opens and disposes its own connection with a false flag,
                            // so no logging connection is held between calls.
                            using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingCommsDatabasePath, MangoDatabase.DatabaseType.Logging, false))
                            {
                                loggingDatabase.Insert(log);
                            }
                        }
                        else
                        {
                            if (sendToXamarinInsights && HandheldClassSettings.UseXamarinInsights)
                            {
                                Dictionary<string, string> extraInformation = new Dictionary<string, string>();
                                extraInformation.Add("CI Code", BranchSettings.CICode);
                                extraInformation.Add("Route Code", TodaysRouteSettings.RouteCode == null ? "N/A" : TodaysRouteSettings.RouteCode);
                                extraInformation.Add("Route Date", TodaysRouteSettings.DeliveryDate.ToShortDateString());
                                extraInformation.Add("Message", message);
                                extraInformation.Add("Type", type.ToString());
                                extraInformation.Add("Level", level.ToString());
                            
                                // Add build version and date to logging.
                                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                                String buildDate = "";
                                using (System.IO.StreamReader reader = new System.IO.StreamReader(Application.Context.ApplicationContext.Assets.Open("BuildDateTime.txt")))
                                {
                                    buildDate = reader.ReadToEnd();
                                }
                                String versionName = assembly.GetName().Version.ToString();
                                extraInformation.Add("Version", versionName + " / " + buildDate);


                            }
                            // Application-log counterpart of the insert above.
                            using (MangoDatabase loggingDatabase = new MangoDatabase(LoggingAppDatabasePath, MangoDatabase.DatabaseType.Logging, false))
                            {
                                loggingDatabase.Insert(log);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failure while storing the entry is not rethrown, so logging never
                        // raises an exception to its caller from this step.
                        if (sendToXamarinInsights && HandheldClassSettings.UseXamarinInsights)
                        {
                            Dictionary<string, string> extraInformation = new Dictionary<string, string>();
                            extraInformation.Add("CI Code", BranchSettings.CICode);
                            extraInformation.Add("Route Code", TodaysRouteSettings.RouteCode == null ? "N/A" : TodaysRouteSettings.RouteCode);
                            extraInformation.Add("Route Date", TodaysRouteSettings.DeliveryDate.ToShortDateString());
                            extraInformation.Add("Message", message);
                            extraInformation.Add("Type", type.ToString());
                            extraInformation.Add("Level", level.ToString());
                            
                            // Add build version and date to logging.
                            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                            String buildDate = "";
                            using (System.IO.StreamReader reader = new System.IO.StreamReader(Application.Context.ApplicationContext.Assets.Open("BuildDateTime.txt")))
                            {
                                buildDate = reader.ReadToEnd();
                            }
                            String versionName = assembly.GetName().Version.ToString();
                            extraInformation.Add("Version", versionName + " / " + buildDate);


                        }
                    }

                    // Each inner exception becomes its own entry with the message prefixed by
                    // Inner Exception and Insights sending turned off. The recursion walks the
                    // chain one level per call until InnerException is null.
                    if (ex != null && ex.InnerException != null)
                    {
                        Log(level, type, "Inner Exception: " + message, ex.InnerException, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the todays route settings from database.
        /// </summary>
        internal static void ReloadTodaysRoute()
        {
            // Loads the first TodaysRoute row into the cache, unlike the property getter, which
            // reloads only when the cached route is incomplete.
            try
            {
                todaysRoute = Database.Table<TodaysRoute>().First();
            }
            catch (Exception ex)
            {
                // An empty table or a null Database makes First throw; the error is logged as
                // Critical and the previously cached route is kept.
                Log(LoggingLevel.Critical, LoggingType.System, "Error reloading TodaysRoute settings!", ex);
            }
        }
    }
}
