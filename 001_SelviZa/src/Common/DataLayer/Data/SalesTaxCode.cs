/*
 * Holds a sales tax code as a sqlite-net row that points at up to six authorities through nullable
 * IDs, with redemption and tax-limit settings. GetCode turns a code ID back into its text.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class SalesTaxCode : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public string Description { get; set; }

        public long? SalesTaxAuthorityID1 { get; set; }

        public long? SalesTaxAuthorityID2 { get; set; }

        public long? SalesTaxAuthorityID3 { get; set; }

        public long? SalesTaxAuthorityID4 { get; set; }

        public long? SalesTaxAuthorityID5 { get; set; }

        public long? SalesTaxAuthorityID6 { get; set; }

        public bool Redemption { get; set; }

        public bool TaxLimit { get; set; }
        public decimal TaxLimitMaximumSalesAmount { get; set; }

        /// <summary>
        /// Returns "" without querying for an ID of 0 or less. It also returns "" when Find gives
        /// null because no row has that key. A found row gives its Code as stored.
        /// </summary>
        internal static string GetCode(long salesTaxCodeID)
        {
            string salesTaxCode = "";
            if (salesTaxCodeID > 0)
            {
                SalesTaxCode salesTaxCodeTable = DataAccess.Database.Find<SalesTaxCode>(salesTaxCodeID);
                if (salesTaxCodeTable != null)
                {
                    salesTaxCode = salesTaxCodeTable.Code;
                }
            }
            return salesTaxCode;
        }
    }
}
