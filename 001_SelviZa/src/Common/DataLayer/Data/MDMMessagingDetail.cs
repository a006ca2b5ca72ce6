/*
 * Stores one message as a SQLite row, with its text, sender, time and header and detail keys.
 * ReadTime stays null until a read time is set.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class MDMMessagingDetail : IData
    {
        [PrimaryKey] [AutoIncrement] public long ID { get; set; }
        public string HeaderKey { get; set; } = "";
        public string DetailKey { get; set; } = "";
        public string EmployeeInitials { get; set; }
        /// <summary>
        /// Defaults to the time the object is constructed, so a new message is stamped without the
        /// caller setting it.
        /// </summary>
        public DateTime MessageTime { get; set; } = DateHelper.CurrentTime;
        public MessageSentBy SentBy { get; set; }
        public string MessageText { get; set; } = "";
        public DateTime? ReadTime { get; set; }
    }
}
