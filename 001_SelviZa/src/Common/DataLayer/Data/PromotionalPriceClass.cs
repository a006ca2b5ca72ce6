using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the promotional price classes.
    /// </summary>
    public class PromotionalPriceClass : IData
    {
        /// <summary>
        /// A unique identifier for this promotional price class.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for this promotional price class.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The description of the promotional price class.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The promotional type of this promotional price class.
        /// </summary>
        public PromotionalType Type{ get; set; }
    }
}
