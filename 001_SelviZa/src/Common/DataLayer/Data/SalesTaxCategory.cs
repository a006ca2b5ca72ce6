/*
 * Holds sales tax categories as a sqlite-net table keyed by an indexed Code.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class SalesTaxCategory : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Turns a 1-based category ID into a 0-based index; for example, ID 3 gives 2.
        /// </summary>
        internal static int GetBucket(long salesTaxCategoryId)
        {
            return System.Convert.ToInt32(salesTaxCategoryId - 1);
        }
    }
}
