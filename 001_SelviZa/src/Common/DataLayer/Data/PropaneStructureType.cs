/*
 * Holds two sqlite-net tables: structure types looked up by an indexed Code, and distance rows
 * that point at a type through the indexed PropaneStructureTypeID and pair TankGallons with
 * TankDistance.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class PropaneStructureType : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        [Indexed]
        public string Code { get; set; } = "";

        public string Description { get; set; } = "";
    }

    public class PropaneStructureDistance : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        [Indexed]
        public long PropaneStructureTypeID { get; set; } = 0;

        public int TankGallons { get; set; } = 0;

        public int TankDistance { get; set; } = 0;
    }
}
