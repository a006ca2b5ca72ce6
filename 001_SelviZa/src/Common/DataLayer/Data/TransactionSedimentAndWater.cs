/*
 * Stores one sediment-and-water test on a tank's product, linked to an invoice header and detail,
 * and grades it through Tier. Tier reads the stored water, sediment, color and clarity readings
 * and the particulate and foreign-liquid flags. It chooses its thresholds from the account number
 * passed in and the current date.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;
using SQLite;
using SelviZa.Common.Utilities;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionSedimentAndWater : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public int Tank { get; set; }

        public int WaterLevel { get; set; }

        public int Color { get; set; }

        public int Clarity { get; set; }

        public bool Particulates { get; set; }

        public bool ForeignLiquids { get; set; }

        public int SedimentLevel { get; set; }

        public decimal Quantity { get; set; }

        public string ProductCode { get; set; }

        public Guid TransactionInvoiceHeaderGUID { get; set; }
        public Guid TransactionInvoiceDetailGUID { get; set; }

        public string MasterAccountNumber { get; set; }

        public int Iteration { get; set; }

        /// <summary>
        /// The grade depends on the masterAccountNumber argument, not on the stored
        /// MasterAccountNumber property.
        /// </summary>
        public int Tier(string masterAccountNumber)
        {
            int tier = 0;

            int sedimentPass = 0;
            int colorPass = 8;
            int colorFail = 15;
            int colorAutoFail = Int32.MaxValue;
            // The stricter limits apply to one specific master account number, or to any day on or
            // after a fixed cutoff date. Under the default limits, colorAutoFail is
            // Int32.MaxValue, so the water and sediment sum cannot exceed it, and only a Color
            // above 3 reaches tier 5.
            if (masterAccountNumber == "090571" || DateHelper.CurrentTime.Date >= new DateTime(2017, 07, 01))
            {
                sedimentPass = 0;
                colorPass = 2;
                colorFail = 8;
                colorAutoFail = 16;
            }

            //-1 indicates a tier 0 result, testing not required for this product.
            if (WaterLevel != -1)
            {
                tier = 1;

                // The checks are not exclusive: each later match overwrites the tier, so the
                // result is the highest level whose condition holds. Example with the stricter
                // limits: WaterLevel 3, SedimentLevel 2 and no color, clarity or flags give a sum
                // of 5. That is above 0 (tier 2) and above 2 (tier 3) but not above 8, so Tier
                // returns 3. The default limits return 2 for the same readings.
                if (Color > 0 || WaterLevel + SedimentLevel > sedimentPass)
                    tier = 2;

                if (Color > 1 || Clarity > 0 || WaterLevel + SedimentLevel > colorPass || Particulates || ForeignLiquids)
                    tier = 3;

                if (Color > 2 || Clarity > 1 || WaterLevel + SedimentLevel > colorFail)
                    tier = 4;

                if (Color > 3 || WaterLevel + SedimentLevel > colorAutoFail)
                    tier = 5;
            }

            return tier;
        }
    }
}
