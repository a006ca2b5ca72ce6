/*
 * Describes a product in a truck bay and lazily loads its TruckInventory row on first read. The
 * lookup filters by product ID, bay and load type, and adds the reload ID when one is set and the
 * load route and date for load-order loads. The result is cached until the setter replaces it.
 */
using System;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class SQLProductList
    {
        /// <summary>
        /// Cache for the TruckInventory property; null means it is not loaded yet.
        /// </summary>
        TruckInventory truckInventory;

        public long ID { get; set; }
        public int Bay { get; set; }
        public int LoadType { get; set; }
        public long? TruckInventoryReloadID { get; set; }
        public string Code { get; set; }
        public string AlternateProductCode { get; set; }
        public string DisplayCode
        {
            // Shows AlternateProductCode when the branch setting is on, otherwise Code.
            get { return !DataAccess.BranchSettings.ShowSecondaryProductCode ? Code : AlternateProductCode; }
        }
        public string Description { get; set; }
        public string UnitCode { get; set; }
        public DateTime LastModification { get; set; }

        //DataAccess Loading Route
        public string LoadRouteCode { get; set; }
        public DateTime LoadDate { get; set; }

        public TruckInventory TruckInventory
        {
            get
            {
                if (truckInventory == null) {
                    string query = "SELECT * FROM TruckInventory WHERE ProductID = ? AND Bay = ? AND LoadType = ? ";
                    List<object> param = new List<object>();

                    param.Add(ID);
                    param.Add(Bay);
                    param.Add(LoadType);

                    if (TruckInventoryReloadID.HasValue) {
                        query += " AND TruckInventoryReloadID = ? ";
                        // Parameters are added in the same order as the ? placeholders, which the
                        // positional binding requires.
                        param.Add(TruckInventoryReloadID);
                    }

                    if ((int)LoadType == (int)SelviZa.Data.Enum.TruckLoadType.LoadOrder) {
                        query += " AND LoadRouteCode = ? AND LoadDate = ?";
                        param.Add(LoadRouteCode);
                        param.Add(LoadDate);
                    }

                    List<TruckInventory> inventories = DataAccess.Database.Query<TruckInventory>(query, param.ToArray());

                    // When several rows match, the first is used. When none match, an empty
                    // TruckInventory is cached instead of null, so later reads skip the query.
                    if (inventories.Count > 0)
                    {
                        truckInventory = inventories[0];
                    }
                    else
                    {
                        truckInventory = new TruckInventory();
                    }
                }
                return truckInventory;
            }

            set
            {
                truckInventory = value;
            }
        }
    }
}
