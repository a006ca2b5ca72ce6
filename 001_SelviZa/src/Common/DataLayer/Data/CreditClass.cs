/*
 * Maps a credit class row in SQLite. The row holds thresholds for past due, hold service and
 * dunning, each with its own override days and ignore-below amount, plus COD and check flags.
 * Customer.CreditClass chooses which row applies to a customer. Its COD and NoChecks flags then
 * feed the customer's status text and button colours, and GetCreditMessage loads the message row
 * that DunningMessageID points at.
 */
using System;

using SQLite;

using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class CreditClass : IData
    {
        // Columns
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; } // 6
        public string Description { get; set; } // 30

        public CreditClassLevel PastDueAt { get; set; } // If 0 <= PastDueAt remember to check pastDueOverride
        public int PastDueOverrideDays { get; set; }
        public Decimal PastDueIgnoreIfBelowAmount { get; set; }
        public CreditClassLevel HoldServiceAt { get; set; } // -1 =Off
        public int HoldServiceOverrideDays { get; set; }
        public Decimal HoldServiceIgnoreIfBelowAmount { get; set; }
        public CreditClassLevel DunningAt { get; set; } // -1 =Off
        public int DunningOverrideDays { get; set; }
        public Decimal DunningIgnoreIfBelowAmount { get; set; }
        public Boolean COD { get; set; }
        public Boolean AllowCODSaleToPastDueCustomer { get; set; }
        public Boolean AllowCODSaleToHoldServiceCustomer { get; set; }
        public long? DunningMessageID { get; set; }
        public Boolean NoChecks { get; set; }

        /// <summary>
        /// Returns null when no ID is given or when no CreditMessage row has that key. sqlite-net's
        /// Find yields null for a missing primary key rather than throwing, so callers must handle
        /// a null result.
        /// </summary>
        internal static CreditMessage GetCreditMessage(long? dunningMessageID)
        {
            CreditMessage creditMessage = null;

            if (dunningMessageID.HasValue && dunningMessageID.HasValue)
            {
                creditMessage = DataAccess.Database.Find<CreditMessage>(dunningMessageID.Value);
            }

            return creditMessage;
        }
    }
}
