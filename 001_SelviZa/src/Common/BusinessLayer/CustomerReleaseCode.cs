using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A customer's code for releasing a sale or a price change, loaded with the route data.
    /// </summary>
    public class CustomerReleaseCode : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerID { get; set; }
        public CustomerReleaseCodeType Type { get; set; }
        public string Code { get; set; } = "";

        /// <summary>
        /// The code, or "" when the customer has none of that type.
        /// </summary>
        public static string Get(long customerID, CustomerReleaseCodeType type)
        {
            var row = DataAccess.Database.Table<CustomerReleaseCode>().Where(d => d.CustomerID == customerID && d.Type == type).FirstOrDefault();
            return row == null ? "" : row.Code;
        }
    }
}
