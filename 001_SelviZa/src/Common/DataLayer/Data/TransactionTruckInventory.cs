/*
 * Copies truck inventory rows from the main database into a given upload database and marks the
 * source rows as transferred. The reload class adds nothing to its base.
 */
using System;
using System.Linq;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionTruckInventoryReload : TruckInventoryReload
    {
    }

    public class TransactionTruckInventory : TruckInventory
    {
        /// <summary>
        /// Does nothing for a null database or when no row qualifies. Otherwise it inserts the rows
        /// into the given database and then flags the source rows, each inside a transaction that
        /// this method opens only if none is open; a transaction the caller already holds is left
        /// for the caller to finish. An exception is logged, not rethrown, and only what this
        /// method began is rolled back.
        /// </summary>
        internal static void PrepareDataForTransfer(MangoDatabase database)
        {
            if (database != null)
            {
                bool rt = false;
                bool mainInTransaction = false;
                bool dbInTransaction = false;

                // Every TruckInventory row is read first, and WebConnect loads are filtered out in
                // memory.
                var T = DataAccess.Database.Query<TransactionTruckInventory>("Select * from TruckInventory").ToList().Where(data => (data.LoadType != SelviZa.Data.Enum.TruckLoadType.WebConnect)).ToList();

                if (T.Count > 0)
                {
                    try
                    {
                        if (!DataAccess.Database.IsInTransaction)
                        {
                            mainInTransaction = true;
                            DataAccess.Database.BeginTransaction();
                        }
                        if (!database.IsInTransaction)
                        {
                            dbInTransaction = true;
                            database.BeginTransaction();
                        }

                        database.InsertAll(T);

                        // Not filtered by load type: every row with Transferred = 0 is set to 1,
                        // WebConnect loads included.
                        DataAccess.Database.Execute("Update TruckInventory Set Transferred = 1 Where Transferred = 0");

                        rt = true;
                    }
                    catch (Exception error)
                    {
                        SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Technical, "Error in TransactionTruckInventory::PrepareDataForTransfer", error, true);
                        rt = false;
                    }

                    if (rt)
                    {
                        if ((mainInTransaction) && (DataAccess.Database.IsInTransaction))
                        {
                            DataAccess.Database.Commit();
                        }
                        if ((dbInTransaction) && (database.IsInTransaction))
                        {
                            database.Commit();
                        }
                    }
                    else
                    {
                        if ((mainInTransaction) && (DataAccess.Database.IsInTransaction))
                        {
                            DataAccess.Database.Rollback();
                        }
                        if ((dbInTransaction) && (database.IsInTransaction))
                        {
                            database.Rollback();
                        }
                    }
                }
            }
        }
    }
}
