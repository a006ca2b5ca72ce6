using SQLite;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// An area of the schedule that off-route stops are searched by.
    /// </summary>
    public class ScheduleArea : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A part of a schedule area; customer stops name theirs by ScheduleSubAreaID.
    /// </summary>
    public class ScheduleSubArea : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long ScheduleAreaID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
