/*
 * Describes a sales tax authority as a sqlite-net row found by an indexed Code, with four decimal
 * rates A to D and four sales tax category IDs.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class SalesTaxAuthority : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public string Description { get; set; }

        public string TaxableLabel { get; set; }

        public decimal TaxRateA { get; set; }

        public decimal TaxRateB { get; set; }

        public decimal TaxRateC { get; set; }

        public decimal TaxRateD { get; set; }

        /// <summary>
        /// Category IDs are plain longs, so an unset one is 0, not null.
        /// </summary>
        public long SalesTaxCategoryID1 { get; set; }

        public long SalesTaxCategoryID2 { get; set; }

        public long SalesTaxCategoryID3 { get; set; }

        public long SalesTaxCategoryID4 { get; set; }
    }
}
