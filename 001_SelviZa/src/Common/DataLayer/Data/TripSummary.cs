using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Trip summary data class.
    /// </summary>
    public class TripSummary
    {
        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the route id.
        /// </summary>
        /// <value>The route id.</value>
        public string RouteId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>The address1.</value>
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city state zip.
        /// </summary>
        /// <value>The city state zip.</value>
        public string CityStateZip { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public decimal Quantity { get; set; }
    }
}
