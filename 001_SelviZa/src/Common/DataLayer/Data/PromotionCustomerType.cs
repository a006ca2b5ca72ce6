using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A promotion customer type.
    /// </summary>
    public class PromotionCustomerType : IData
    {
        /// <summary>
        /// A unique identifier for this promotion customer type.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for the promotion.
        /// </summary>
        [Indexed]
        public string PromotionCode { get; set; }

        /// <summary>
        /// A unique identifier of the customer type used in this promotion.
        /// </summary>
        public long? CustomerTypeID { get; set; }
       
    }
}
