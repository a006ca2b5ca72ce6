using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// An employee of the branch: the drivers and checkers who log in on the handheld.
    /// </summary>
    public class Employee : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Name { get; set; } = "";
        public string Initials { get; set; } = "";
        public string HandheldPassword { get; set; } = "";
        [Indexed]
        public string HandheldClassCode { get; set; } = "";
        public bool Driver { get; set; }
        public string PhoneNumber { get; set; } = "";
        public string CarrierName { get; set; } = "";
        public string BranchList { get; set; } = "";

        /// <summary>
        /// Null when no employee has this ID.
        /// </summary>
        internal static Employee Get(long employeeID)
        {
            return DataAccess.Database.Find<Employee>(employeeID);
        }
    }
}
