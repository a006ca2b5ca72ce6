/*
 * Holds one GPS warning for a route: a latitude and longitude pair and a distance, with SQLite
 * assigning the ID.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionAutoGPSWarning : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string RouteId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Distance { get; set; }
    }
}
