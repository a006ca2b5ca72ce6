/*
 * SQLite row holding the original, reported and new PAR quantities for a product at a customer
 * stop. It is tied to an invoice header and a stop iteration. GetParLabel formats the new and
 * reported quantities into one text label whose prefix depends on handheld settings.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;
using System.Xml.Serialization;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionPAR : Transaction, ITransactionMultiStop
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public long TransactionInvoiceHeaderID { get; set; }

        public int Iteration { get; set; }

        [Indexed]
        public long CustomerStopID { get; set; }

        public long? ProductID { get; set; }
        public string ProductCode { get; set; }

        public decimal QuantityOriginal { get; set; }
        public decimal QuantityReported { get; set; }
        public decimal QuantityNew { get; set; }
        public bool Modified { get; set; }

        public string RouteId { get; set; }
        public long ScheduledStopID { get; set; }

        internal string GetParLabel()
        {
            string parLabel = "";
            // The configured original-PAR label is used only when the setting is on and the label
            // is not empty; otherwise the prefix is New PAR:.
            if (DataAccess.HandheldClassSettings.UseOriginalPARForCalculatingDifference && DataAccess.HandheldClassSettings.OriginalPARLabel.Length > 0)
            {
                parLabel = $"{DataAccess.HandheldClassSettings.OriginalPARLabel}:";
            }
            else
            {
                parLabel = "New PAR:";
            }
            // N0 rounds to whole numbers with current-culture group separators. In en-US,
            // QuantityNew 1234.6 and QuantityReported 12 give "New PAR:1,235 Remaining:12", with
            // no space after either colon.
            parLabel += QuantityNew.ToString("N0");
            parLabel += " Remaining:" + QuantityReported.ToString("N0");
            return parLabel;
        }
    }
}
