/*
 * Wraps one SQLite connection, opened and given its tables by the constructor according to a
 * DatabaseType, and passes most calls straight through to it. The insert and update methods can
 * also take a second MangoDatabase and copy each object into it; the object's own ID is then put
 * back, so the caller still sees the ID from this database. Query without a type parameter reads
 * rows directly through the low-level SQLite3 API into dynamic objects. The static helpers manage
 * separate RMLive files in the personal folder: created as *_RMLive.tmp, renamed to .db, listed,
 * deleted or swept up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SQLite;

namespace SelviZa.Common.DataLayer.Utility
{
    public class MangoDatabase : IDisposable
    {
        /// <summary>
        /// Set once in the constructor; only SQliteDatabasePath and IsInTransaction check it for
        /// null, and every other member uses it directly.
        /// </summary>
        private SQLiteConnection Connection { get; set; }

        public string SQliteDatabasePath
        {
            get
            {
                if (Connection == null)
                    return ("");
                return (Connection.DatabasePath);
            }
        }

        public bool IsInTransaction
        {
            get { return (Connection != null && Connection.IsInTransaction); }
        }

        public void BeginTransaction()
        {
            Connection.BeginTransaction();
        }

        public void Commit()
        {
            Connection.Commit();
        }

        public void Rollback()
        {
            Connection.Rollback();
        }

        /// <summary>
        /// Errors are logged and swallowed, so a failed table creation does not stop the
        /// constructor from creating the remaining tables; the caller gets no signal of the
        /// failure.
        /// </summary>
        public void CreateTable<T>(CreateFlags flags = CreateFlags.None)
        {
            try
            {
                Connection.CreateTable<T>(flags);
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Database, "Error creating table [" + typeof(T).Name + "]", ex);
            }
        }

        /// <summary>
        /// Non-generic twin of CreateTable&lt;T&gt; for when the type is known only at run time,
        /// with the same log-and-continue handling.
        /// </summary>
        public void CreateTable(Type type, CreateFlags flags = CreateFlags.None)
        {
            try
            {
                Connection.CreateTable(type, flags);
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Database, "Error creating table [" + type.Name + "]", ex);
            }
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Delete<T>(long id)
        {
            Connection.Delete<T>(id);
        }

        public int Delete(object objectToDelete)
        {
            return (Connection.Delete(objectToDelete));
        }

        public void DeleteAll<T>()
        {
            Connection.DeleteAll<T>();
        }

        public void DropTable<T>()
        {
            Connection.DropTable<T>();
        }

        public void Execute(string command, params object[] args)
        {
            Connection.Execute(command, args);
        }

        public T ExecuteScalar<T>(string query, params object[] args)
        {
            return (Connection.ExecuteScalar<T>(query, args));
        }

        public TableQuery<T> Table<T>() where T : new()
        {
            return (Connection.Table<T>());
        }

        /// <summary>
        /// Get throws when no row matches the key, while Find below returns null in that case.
        /// </summary>
        public T Get<T>(object pk) where T : new()
        {
            return (Connection.Get<T>(pk));
        }

        public T Get<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            return (Connection.Get<T>(predicate));
        }

        /// <summary>
        /// Returns null rather than throwing when no row has this key.
        /// </summary>
        public T Find<T>(object pk) where T : new()
        {
            return (Connection.Find<T>(pk));
        }

        public object Find(object pk, TableMapping map)
        {
            return (Connection.Find(pk, map));
        }

        public T Find<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            return (Connection.Find(predicate));
        }

        public int InsertWithId(object obj)
        {
            return (InsertWithId(obj, null));
        }

        /// <summary>
        /// InsertOrReplace keeps the object's current primary key, so a row with the same ID is
        /// overwritten instead of causing a constraint error.
        /// </summary>
        public int InsertWithId(object obj, MangoDatabase rmLiveDatabase)
        {
            var ret = Connection.InsertOrReplace(obj);
            // Copying to the second database is optional; the object must implement IData here, or
            // the cast below throws InvalidCastException.
            if (rmLiveDatabase != null)
            {
                // The insert into the second database can write a new key into the object, so the
                // ID from this database is saved first and restored afterwards.
                var saveID = ((IData)obj).ID;
                rmLiveDatabase.InsertWithId(obj);
                ((IData)obj).ID = saveID;
            }
            return (ret);
        }

        public int Insert(object obj)
        {
            return (Insert(obj, null));
        }

        /// <summary>
        /// Insert on an auto-increment key assigns the new ID to the object, so the value saved
        /// below is the one this database just assigned.
        /// </summary>
        public int Insert(object obj, MangoDatabase rmLiveDatabase)
        {
            // For example, this database assigns ID 42, the second database then assigns 7, and
            // the restore puts 42 back on the object.
            var ret = Connection.Insert(obj);
            if (rmLiveDatabase != null)
            {
                var saveID = ((IData)obj).ID;
                rmLiveDatabase.Insert(obj);
                ((IData)obj).ID = saveID;
            }
            return (ret);
        }

        public int InsertAll(IEnumerable objects)
        {
            return (InsertAll(objects, null));
        }

        /// <summary>
        /// The sequence is enumerated four times: once for the insert here, once to save IDs, once
        /// for the second database's insert and once to restore. It must yield the same objects in
        /// the same order each time.
        /// </summary>
        public int InsertAll(IEnumerable objects, MangoDatabase rmLiveDatabase)
        {
            var ret = Connection.InsertAll(objects);
            if (rmLiveDatabase != null)
            {
                // IDs are saved by position, so the Nth restored ID goes back to the Nth object
                // enumerated.
                var saveID = new List<long>();
                foreach (var obj in objects)
                    saveID.Add(((IData)obj).ID);
                rmLiveDatabase.InsertAll(objects);
                var count = 0;
                foreach (var obj in objects)
                    ((IData)obj).ID = saveID[count++];
            }
            return (ret);
        }

        /// <summary>
        /// The "OR REPLACE" clause keeps each object's existing ID and overwrites matching rows;
        /// unlike InsertAll, this method has no second-database copy.
        /// </summary>
        public int InsertAllWithId(IEnumerable objects)
        {
            return (Connection.InsertAll(objects, "OR REPLACE"));
        }

        public List<T> Query<T>(string query, params object[] args) where T : new()
        {
            return (Connection.Query<T>(query, args));
        }

        /// <summary>
        /// Rows as dynamic objects whose members are the result's column names, holding int (long
        /// when it does not fit), double, string, byte[] or null as SQLite gives them.
        /// </summary>
        public List<dynamic> Query(string query, params object[] args)
        {
            var rows = new List<dynamic>();
            // The statement is prepared directly on the connection handle rather than through a
            // mapped type, so the columns can be anything the query returns.
            var stmt = SQLite3.Prepare2(Connection.Handle, query);
            try
            {
                // Parameters are bound by position, and SQLite numbers them from 1, hence i + 1.
                for (int i = 0; i < args.Length; i++)
                {
                    object arg = args[i];
                    // null binds NULL and bool binds 0 or 1. Floating and decimal values bind as
                    // double, and strings, DateTime and Guid bind as their ToString text.
                    // Everything else goes through Convert.ToInt64, which throws for types it
                    // cannot convert. The -1 pointer tells SQLite to take its own copy of the
                    // text.
                    if (arg == null)
                        SQLite3.BindNull(stmt, i + 1);
                    else if (arg is bool b)
                        SQLite3.BindInt(stmt, i + 1, b ? 1 : 0);
                    else if (arg is double || arg is float || arg is decimal)
                        SQLite3.BindDouble(stmt, i + 1, Convert.ToDouble(arg));
                    else if (arg is string || arg is DateTime || arg is Guid)
                        SQLite3.BindText(stmt, i + 1, arg.ToString(), -1, new IntPtr(-1));
                    else
                        SQLite3.BindInt64(stmt, i + 1, Convert.ToInt64(arg));
                }
                // Each Step that returns Row yields one result row; any other result, such as
                // Done, ends the loop.
                while (SQLite3.Step(stmt) == SQLite3.Result.Row)
                {
                    // An ExpandoObject used through IDictionary lets column names become members
                    // at run time; a column name that repeats overwrites the earlier value.
                    IDictionary<string, object> row = new ExpandoObject();
                    for (int c = 0; c < SQLite3.ColumnCount(stmt); c++)
                    {
                        switch (SQLite3.ColumnType(stmt, c))
                        {
                            // A value is stored as int only when it survives a round trip through
                            // int. For example, 5 stays int 5, while 3000000000 casts to
                            // -1294967296, fails the comparison and is kept as long.
                            case SQLite3.ColType.Integer: long n = SQLite3.ColumnInt64(stmt, c); row[SQLite3.ColumnName16(stmt, c)] = n == (int)n ? (object)(int)n : n; break;
                            case SQLite3.ColType.Float: row[SQLite3.ColumnName16(stmt, c)] = SQLite3.ColumnDouble(stmt, c); break;
                            case SQLite3.ColType.Text: row[SQLite3.ColumnName16(stmt, c)] = SQLite3.ColumnString(stmt, c); break;
                            case SQLite3.ColType.Blob: row[SQLite3.ColumnName16(stmt, c)] = SQLite3.ColumnByteArray(stmt, c); break;
                            // SQL NULL, and any other column type, becomes a null member.
                            default: row[SQLite3.ColumnName16(stmt, c)] = null; break;
                        }
                    }
                    rows.Add(row);
                }
            }
            finally
            {
                // The statement is finalized even when binding or stepping throws.
                SQLite3.Finalize(stmt);
            }
            return (rows);
        }

        /// <summary>
        /// The copy to the second database uses Insert, not Update, and the ID is restored
        /// afterwards exactly as in Insert.
        /// </summary>
        public int Update(object obj, MangoDatabase rmLiveDatabase = null)
        {
            var ret = Connection.Update(obj);
            if (rmLiveDatabase != null)
            {
                var saveID = ((IData)obj).ID;
                rmLiveDatabase.Insert(obj);
                ((IData)obj).ID = saveID;
            }
            return (ret);
        }

        /// <summary>
        /// Copies the whole sequence into the second database with InsertAll and restores the IDs
        /// by position, so the sequence must enumerate the same objects in the same order each
        /// time.
        /// </summary>
        public int UpdateAll(IEnumerable objects, MangoDatabase rmLiveDatabase = null)
        {
            var ret = Connection.UpdateAll(objects);
            if (rmLiveDatabase != null)
            {
                var saveID = new List<long>();
                foreach (var obj in objects)
                    saveID.Add(((IData)obj).ID);
                rmLiveDatabase.InsertAll(objects);
                var count = 0;
                foreach (var obj in objects)
                    ((IData)obj).ID = saveID[count++];
            }
            return (ret);
        }

        /// <summary>
        /// The constructor switch creates tables for Data, Transaction, RMLive, Inventory, Logging
        /// and TripSummary when asked. Supervisor creates its tables unconditionally, and Archive
        /// creates none.
        /// </summary>
        public enum DatabaseType
        {
            Data,
            Transaction,
            Archive,
            RMLive,
            Supervisor,
            Logging,
            TripSummary,
            Inventory
        }

        /// <summary>
        /// Opening creates the file when it does not exist; createTables decides whether the
        /// type-specific tables are created.
        /// </summary>
        public MangoDatabase(string path, DatabaseType type, bool createTables = false)
        {
            // FullMutex serializes use of the connection across threads. In the sqlite-net
            // constructor, the false argument stores DateTime values as text rather than ticks.
            Connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, false);
            // A call on a locked database waits up to 30 seconds for the lock to clear before
            // failing.
            Connection.BusyTimeout = TimeSpan.FromSeconds(30);
            if (createTables)
            {
                switch (type)
                {
                    case DatabaseType.Data:
                        CreateTable<TruckInventoryReload>();
                        CreateTable<CustomerStopLocationUpdate>();
                        CreateTable<EquipmentLoad>();
                        CreateTable<CustomerReleaseCode>();
                        break;
                    case DatabaseType.Transaction:
                    case DatabaseType.RMLive:
                    case DatabaseType.Inventory:
                        CreateOutputTables();
                        break;
                    case DatabaseType.Logging:
                        CreateTable<LogData>();
                        break;
                    case DatabaseType.TripSummary:
                        CreateTable<TripSummary>();
                        break;
                }
            }
            // Outside the createTables switch, so Supervisor tables are created even when
            // createTables is false.
            if (type == DatabaseType.Supervisor)
            {
                CreateTable<HandheldClass>();
                CreateTable<Employee>();
            }
        }

        /// <summary>
        /// Shared by the Transaction, RMLive and Inventory types, so an RMLive file holds the same
        /// tables that insert and update calls copy into it. Each call logs and skips a table that
        /// fails.
        /// </summary>
        private void CreateOutputTables()
        {
            CreateTable<TransactionNewCustomer>();
            CreateTable<TransactionSiteInspection>();
            CreateTable<TransactionTruckInventoryReload>();
            CreateTable<TransactionTruckInventory>();
            CreateTable<TransactionNote>();
            CreateTable<TransactionInvoiceHeader>();
            CreateTable<TransactionInvoiceDetail>();
            CreateTable<TransactionPayment>();
            CreateTable<TransactionROAOpenItem>();
            CreateTable<TransactionVehicleInspectionHeader>();
            CreateTable<TransactionVehicleInspection>();
            CreateTable<TodaysRoute>();
            CreateTable<ScheduledStop>();
            CreateTable<TransactionRMLiveResponse>();
            CreateTable<TransactionTruckInventoryStatus>();
            CreateTable<TransactionTruckEquipmentStatus>();
            CreateTable<TransactionSpecialOrder>();
            CreateTable<PAR>();
            CreateTable<TransactionPAR>();
            CreateTable<TransactionDefaultProduct>();
            CreateTable<TransactionEquipmentLoad>();
            CreateTable<TransactionEquipmentMovement>();
            CreateTable<TransactionEquipmentFault>();
            CreateTable<TransactionEquipmentPart>();
            CreateTable<LoadOrderDetail>();
            CreateTable<TransactionProductionBatchCode>();
            CreateTable<TransactionInventoryBatchCode>();
            CreateTable<TransactionDriverInstructions>();
            CreateTable<TransactionDeliveryAddress>();
            CreateTable<LogData>();
            CreateTable<TransactionGPS>();
            CreateTable<PropaneMeterComms>();
            CreateTable<TransactionAxon>();
            CreateTable<TransactionPropaneInspection>();
            CreateTable<TransactionPropaneInspectionLocation>();
            CreateTable<TransactionPropaneInspectionCheck>();
            CreateTable<TransactionPropaneInspectionTank>();
            CreateTable<TransactionPropaneInspectionRegulator>();
            CreateTable<TransactionPropaneInspectionAppliance>();
            CreateTable<TransactionPropaneInspectionExtraPart>();
            CreateTable<TransactionPropaneInspectionRegulatorTest>();
            CreateTable<TransactionNotification>();
            CreateTable<TransactionCreditCard>();
            CreateTable<TransactionAutoGPSWarning>();
            CreateTable<TransactionSedimentAndWater>();
            CreateTable<TransactionClosedDeliveryOrder>();
            CreateTable<TransactionRemovedDefaultProduct>();
            CreateTable<TransactionDunningNotice>();
            CreateTable<TransactionSpecialRequestNote>();
            CreateTable<TransactionLeaseAgreement>();
            CreateTable<TransactionSurveyHeader>();
            CreateTable<TransactionSurveyQuestion>();
            CreateTable<TransactionMangoSurveyHeader>();
            CreateTable<TransactionMangoSurveyQuestion>();
            CreateTable<TransactionMangoSurveyAutoCompleteField>();
            CreateTable<TransactionWorkTime>();
            CreateTable<TransactionSiteWaterAnalysis>();
            CreateTable<TransactionInventory>();
            CreateTable<TransactionEquipmentCylinderCount>();
            CreateTable<TransactionEquipmentLastCycleCountUpdate>();
            CreateTable<TransactionIgnoredMeterData>();
            CreateTable<TransactionCreepTest>();
        }

        public bool TableExists<T>()
        {
            // Uses the text after the last dot of the full type name, so a type whose full name
            // ends in ".LogData" is looked up as table "LogData".
            var tableName = typeof(T).FullName.Substring(typeof(T).FullName.LastIndexOf('.') + 1);
            // The table name is passed as a bound parameter instead of being pasted into the SQL
            // text.
            var dbCmd = new SQLiteCommand(Connection) { CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = ?" };
            dbCmd.Bind(tableName);
            return dbCmd.ExecuteScalar<int>() > 0;
        }

        private class TableName
        {
            public string name { get; set; }
        }

        /// <summary>
        /// Any error is swallowed, so the caller gets an empty or partial list rather than an
        /// exception.
        /// </summary>
        public List<string> TableList()
        {
            var tableList = new List<string>();

            try
            {
                var dbCmd = new SQLiteCommand(Connection) { CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'" };
                // Each row maps onto TableName through its lowercase "name" property, matching the
                // selected column.
                var returnter = dbCmd.ExecuteQuery<TableName>();
                returnter.ForEach(table => tableList.Add(table.name));
            }
            catch
            {
            }

            return (tableList);
        }

        public IEnumerable<T> GetItems<T>() where T : IData, new()
        {
            // Reads the entire table into memory.
            return Table<T>().Select(i => i).ToList();
        }

        public T GetItem<T>(long id) where T : IData, new()
        {
            // Returns default(T) when no row has this ID.
            return Table<T>().FirstOrDefault(x => x.ID == id);
        }

        /// <summary>
        /// An ID of 0 marks a new item to insert; any other ID is updated in place. On update the
        /// item's ID is returned, while on insert the value is whatever Insert returns, with the
        /// new ID left on item.ID.
        /// </summary>
        public long SaveItem<T>(T item) where T : IData
        {
            long ret = 0;
            if (item.ID != 0)
            {
                Update(item);
                ret = item.ID;
            }
            else
            {
                ret = Insert(item);
            }

            return ret;
        }

        public int DeleteItem<T>(long id) where T : IData, new()
        {
            // Delete works by primary key, so the ID alone is enough.
            return Connection.Delete<T>(id);
        }

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~MangoDatabase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the connection whether called from Dispose or from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Connection != null)
                Connection.Dispose();
        }

        internal static MangoDatabase GetRMLiveDatabase(RMLiveDatabaseType type)
        {
            // Each call makes a new, uniquely named temporary file in the personal folder,
            // prefixed I_ for Inventory and T_ otherwise. It is opened as RMLive with createTables
            // true, so the output tables are created.
            return (new MangoDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), (type == RMLiveDatabaseType.Inventory ? "I_" : "T_") + Guid.NewGuid().ToString() + "_RMLive.tmp"), DatabaseType.RMLive, true));
        }

        internal static void CleanupRMLiveTmpFiles()
        {
            try
            {
                // Only names ending in _RMLive.tmp match, so files already renamed to .db are left
                // alone. A file that cannot be deleted is logged and the loop moves on to the next
                // one.
                var files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "*_RMLive.tmp");

                if (files != null && files.Length > 0)
                {
                    foreach (var file in files)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.DataSync, "Error deleting RMLive tmp file [" + file + "]", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.DataSync, "Error deleting RMLive .TMP files in cleanup", ex);
            }
        }

        internal static List<string> RMLiveFilesList()
        {
            // Lists the RMLive files that RenameRMLiveDatabase has already given a .db extension.
            return (Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "*_RMLive.db").ToList());
        }

        internal static bool RenameRMLiveDatabase(MangoDatabase rmLiveDatabase)
        {
            var retVal = false;
            if (File.Exists(rmLiveDatabase.Connection.DatabasePath))
            {
                try
                {
                    // Only the extension changes, so "T_<guid>_RMLive.tmp" becomes
                    // "T_<guid>_RMLive.db".
                    var newPath = Path.ChangeExtension(rmLiveDatabase.Connection.DatabasePath, ".db");
                    File.Move(rmLiveDatabase.Connection.DatabasePath, newPath);
                    // Success is judged by whether the new file exists after the move; a missing
                    // source file or a failed move returns false.
                    retVal = File.Exists(newPath);
                }
                catch (Exception ex)
                {
                    Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.DataSync, "Error Renaming RMLive database [" + rmLiveDatabase.Connection.DatabasePath + "]", ex);
                }
            }
            return (retVal);
        }

        internal static bool DeleteRMLiveDatabase(MangoDatabase rmliveDatabase)
        {
            var retVal = false;
            // Returns false when the file is already gone or when deleting it throws; the failure
            // is only logged.
            if (File.Exists(rmliveDatabase.Connection.DatabasePath))
            {
                try
                {
                    File.Delete(rmliveDatabase.Connection.DatabasePath);
                    retVal = true;
                }
                catch (Exception ex)
                {
                    Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.DataSync, "Error Deleteing RMLive .tmp Database", ex);
                }
            }

            return (retVal);
        }
    }
}
