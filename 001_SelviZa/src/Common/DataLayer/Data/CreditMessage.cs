/*
 * A SQLite row of six aging-level message texts, keyed by an auto-increment ID and an indexed
 * Code. CreditClass.GetCreditMessage loads one by a credit class's DunningMessageID.
 */
using System;

using SQLite;

using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class CreditMessage : IData
    {
        // Columns
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; } // 6
        public String AgingLevel1Message { get; set; } // 35
        public String AgingLevel2Message { get; set; } // 35
        public String AgingLevel3Message { get; set; } // 35
        public String AgingLevel4Message { get; set; } // 35
        public String AgingLevel5Message { get; set; } // 35
        public String AgingLevel6Message { get; set; } // 35
    }
}
