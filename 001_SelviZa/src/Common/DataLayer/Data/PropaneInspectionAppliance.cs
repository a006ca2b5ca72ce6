/*
 * Defines a sqlite-net row for one appliance recorded in a propane inspection. The indexed parent
 * id lets all appliances of one inspection be fetched together, and the appliance and its
 * manufacturer are each stored both by ID and by code.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class PropaneInspectionAppliance : IData, IPropaneInspection
    {
        /// <summary>
        /// ID starts at 0 and, as an AutoIncrement primary key, gets its value from SQLite when the
        /// row is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        [Indexed]
        public long PropaneInspectionLastTransactionId
        {
            get; set;
        }

        public long PropaneApplianceID
        {
            get; set;
        }

        public string PropaneApplianceCode
        {
            get; set;
        }

        public long ManufacturerID
        {
            get; set;
        }

        public string ManufacturerCode
        {
            get; set;
        }

        public string ModelNumber
        {
            get; set;
        }

        public string SerialNumber
        {
            get; set;
        }

        public bool Vented 
        {
            get; set;
        }

        public bool HasPilotSafetySystem
        {
            get; set;
        }

        public string PilotSafetySystem
        {
            get; set;
        }

        public bool ManualShutoff
        {
            get; set;
        }

        public string Location
        {
            get; set;
        }

        public string Comments
        {
            get; set;
        }
    }
}
