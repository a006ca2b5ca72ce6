/*
 * SQLite row for a price list header, indexed by a numeric code, with branch, promotional and
 * global flags and an optional validity window.
 */
using System;
using SQLite;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data;
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
    public class PriceList : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public int Code { get; set; }
        public string Description { get; set; }
        public string BranchCode { get; set; }
        public bool Promotional { get; set; }
        public bool Global { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public bool DoNotShowPriceListItemsInDefaultProductsList { get; set; }
    }
}
