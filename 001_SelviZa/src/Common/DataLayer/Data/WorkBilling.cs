/*
 * Maps work billing codes with their billable flag, percent of cost and links to the products and
 * product groups used for service-time and product-quantity fees. Static helpers load the whole
 * table, optionally with a placeholder row first, or look up one code by ID.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Common.DataLayer.Data
{
    public class WorkBilling : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Billable { get; set; }
        public decimal PercentOfCost { get; set; }
        public string Note { get; set; }
        public bool CreateDefaultEntry { get; set; }
        public long? BillingProductId { get; set; }
        public bool UseServiceTimeFee { get; set; }
        public long? ServiceTimeFee_ProductID { get; set; }
        public bool UseProductQuantityFee { get; set; }
        public long? ProductQuanityFee_ProductGroupID { get; set; }
        public long? ProductQuanityFee_ProductID { get; set; }
        public bool TravelCode { get; set; }
        public bool UseAdvPricingForTimeCharges { get; set; }
        public bool UseAdvPricingForProductCharges { get; set; }

        #endregion Public Members

        #region Internal Methods

        /// <summary>
        /// With addEmptyLine, a "&lt;None&gt;" entry with ID -1 and Billable false is inserted at
        /// index 0; its other flags and product IDs keep their defaults.
        /// </summary>
        internal static List<WorkBilling> GetList(bool addEmptyLine = false)
        {
            var returnValue = DataAccess.Database.Table<WorkBilling>().ToList();
            if (addEmptyLine)
                returnValue.Insert(0, new WorkBilling()
                {
                    Billable = false,
                    Code = "<None>",
                    Description = "",
                    ID = -1,
                    Note = "",
                    PercentOfCost = 0M
                });
            return returnValue;
        }

        /// <summary>
        /// Any exception from the query is logged under LoggingType.Database and becomes an empty
        /// string, the same result as an unknown ID.
        /// </summary>
        internal static string GetDescription(long workBillingId)
        {
            string returnValue = "";
            try
            {
                WorkBilling result = DataAccess.Database.Table<WorkBilling>().Where(d => d.ID == workBillingId).FirstOrDefault();
                if (result != null)
                    returnValue = result.Description;
            }
            catch (Exception exc)
            {
                Logging.SetupLogging().Error(LoggingType.Database, "Error retrieving work billing description", exc);
                returnValue = ""; 
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike GetDescription, this does not catch exceptions; it returns null when no row has
        /// the ID.
        /// </summary>
        internal static WorkBilling Get(long workBillingId)
        {
            return DataAccess.Database.Table<WorkBilling>().Where(d => d.ID == workBillingId).FirstOrDefault();
        }
        #endregion Internal Methods
    }
}
