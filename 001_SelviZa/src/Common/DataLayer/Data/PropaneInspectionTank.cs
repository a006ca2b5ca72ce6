using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane inspection tank from the last transaction, really a transaction detail.
    /// </summary>
    public class PropaneInspectionTank : IData, IPropaneInspection
    {
        /// <summary>
        /// A unique identifier for the propane inspection asset.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The propane inspection ID the tank was used with.
        /// </summary>
        [Indexed]
        public long PropaneInspectionLastTransactionId { get; set; }

        /// <summary>
        /// The product/equipment ID of the tank.
        /// </summary>
        public long EquipmentID { get; set; }

        /// <summary>
        /// The serial number on the tank.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// The sited capacity on the tank.
        /// </summary>
        public decimal Size { get; set; }

        /// <summary>
        /// The distance to the tank.
        /// </summary>
        public decimal Distance { get; set; }

        /// <summary>
        /// The tag number on the tank.
        /// </summary>
        public string TagNumber { get; set; }

        /// <summary>
        /// The unique id of manufacturer of the tank
        /// </summary>
        public long ManufacturerID { get; set; }        

        /// <summary>
        /// The manufacturer's code of the tank
        /// </summary>
        public string ManufacturerCode { get; set; }
        
        /// <summary>
        /// The year the tank was manufactured on. 
        /// </summary>
        public string ManufacturedYear { get; set; }        

        /// <summary>
        /// The comments initially entered for this propane tank.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Flag if the tank is customer owned.
        /// </summary>
        public bool CustomerOwned { get; set; }
    }
}
