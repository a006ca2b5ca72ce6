using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Truck route type list data class.
    /// </summary>
    public class TruckRouteTypeList : IData
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the truck id.
        /// </summary>
        /// <value>The truck id.</value>
        public long TruckID { get; set; }

        /// <summary>
        /// Gets or sets the route type id.
        /// </summary>
        /// <value>The route type id.</value>
        public long RouteTypeID { get; set; }
    }
}
