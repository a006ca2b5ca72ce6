using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A set of ten invoice header lines (and their images) that a stop's DynamicHeaderCode puts
    /// in place of the handheld class's header; the lines follow HandheldClass's message layout.
    /// </summary>
    public class DynamicHeader : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; } = "";
        public string Header1 { get; set; } = "";
        public string Header2 { get; set; } = "";
        public string Header3 { get; set; } = "";
        public string Header4 { get; set; } = "";
        public string Header5 { get; set; } = "";
        public string Header6 { get; set; } = "";
        public string Header7 { get; set; } = "";
        public string Header8 { get; set; } = "";
        public string Header9 { get; set; } = "";
        public string Header10 { get; set; } = "";
        public byte[] HeaderImage1 { get; set; }
        public byte[] HeaderImage2 { get; set; }
        public byte[] HeaderImage3 { get; set; }
        public byte[] HeaderImage4 { get; set; }
        public byte[] HeaderImage5 { get; set; }
        public byte[] HeaderImage6 { get; set; }
        public byte[] HeaderImage7 { get; set; }
        public byte[] HeaderImage8 { get; set; }
        public byte[] HeaderImage9 { get; set; }
        public byte[] HeaderImage10 { get; set; }

        private static DynamicHeader Find(string code)
        {
            return DataAccess.Database.Find<DynamicHeader>(d => d.Code == code);
        }

        internal static bool Exists(string code)
        {
            return Find(code) != null;
        }

        /// <summary>
        /// The line for a zero-based index, empty when the header or the line is missing.
        /// </summary>
        internal static string GetMessage(int index, string code)
        {
            return typeof(DynamicHeader).GetProperty("Header" + (index + 1))?.GetValue(Find(code) ?? new DynamicHeader())?.ToString() ?? "";
        }

        internal static byte[] GetMessageImage(int index, string code)
        {
            return (byte[])typeof(DynamicHeader).GetProperty("HeaderImage" + (index + 1))?.GetValue(Find(code) ?? new DynamicHeader());
        }
    }
}
