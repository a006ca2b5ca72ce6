using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane pressure unit.
    /// </summary>
    public class PropanePressureUnit : IData
    {
        /// <summary>
        /// A unique identifier of the propane pressure unit.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code of the propane pressure unit.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The descriptionof the propane pressure unit.
        /// </summary>
        public string Description { get; set; }
    }
}
