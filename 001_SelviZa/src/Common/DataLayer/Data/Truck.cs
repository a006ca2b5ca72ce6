using SelviZa.BusinessLayer.Interface;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Truck data class.
    /// </summary>
    public class Truck : IData
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        [Indexed]
        public string Code { get; set; } = "";        

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; } = "";

        /// <summary>
        /// Gets or sets the license.
        /// </summary>
        /// <value>The license.</value>
        public string License { get; set; } = "";

        /// <summary>
        /// Gets or sets the Permanent warehouse code.
        /// </summary>
        /// <value>The warehouse code.</value>
        public string PermanentWarehouseCode { get; set; } = "";

        /// <summary>
        /// Gets or sets the Mobile warehouse code.
        /// </summary>
        /// <value>The warehouse code.</value>
        public string MobileWarehouseCode { get; set; } = "";

        /// <summary>
        /// Gets or sets the parts warehouse code.
        /// </summary>
        /// <value>The parts warehouse code.</value>
        public string PartsWarehouseCode { get; set; } = "";

        /// <summary>
        /// Gets or sets the mileage.
        /// </summary>
        /// <value>The mileage.</value>
        public int Mileage { get; set; }

        /// <summary>
        /// Gets or sets the truck class ID.
        /// </summary>
        /// <value>The truck class ID.</value>
        public long TruckClassID { get; set; }

        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        /// <value>The capacity.</value>
        public int Capacity { get; set; }

        /// <summary>
        /// Gets or sets the branch code.
        /// </summary>
        /// <value>The branch code.</value>
        [Indexed]
        public string BranchCode { get; set; } = "";

        /// <summary>
        /// Ignored by sqlite-net, so it is never stored; the links live in TruckRouteTypeList.
        /// </summary>
        [Ignore]
        public string RouteTypeList { get; set; }

        /// <summary>
        /// Gets the Truck based upon id.
        /// </summary>
        /// <param name="truckID">Truck identifier.</param>
        /// <returns></returns>
        internal static Truck Get(long truckID)
        {
            // Find returns null when no truck has this ID.
            return CommonDataUtilities.Database.Find<Truck>(truckID);
        }
    }
}
