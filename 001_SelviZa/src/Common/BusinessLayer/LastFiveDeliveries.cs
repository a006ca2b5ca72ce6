using System.Linq;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// The average quantity of a product over the stop's last five delivered invoices that
    /// carried it, from the invoice history; 0 when it has none.
    /// </summary>
    public static class LastFiveDeliveries
    {
        class Delivery
        {
            public decimal Quantity { get; set; }
        }

        public static decimal GetAverage(long customerStopID, long productID)
        {
            var deliveries = DataAccess.Database.Query<Delivery>("SELECT SUM(b.Quantity) AS Quantity FROM HistoryInvoiceHeader a, HistoryInvoiceDetail b WHERE a.CustomerStopID = ? AND b.ProductID = ? AND a.ID = b.HistoryInvoiceHeaderID GROUP BY a.ID ORDER BY a.Date DESC LIMIT 5", customerStopID, productID);
            return deliveries.Count == 0 ? 0M : deliveries.Average(d => d.Quantity);
        }
    }
}
