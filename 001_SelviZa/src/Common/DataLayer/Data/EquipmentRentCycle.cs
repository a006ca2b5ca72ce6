/*
 * Maps rent cycle rows, each with a code, a rent calendar number and period and cycle dates, and
 * looks up a period's description.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentRentCycle : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public string Description { get; set; }
        public int RentCalendar { get; set; }

        public DateTime PeriodDate { get; set; }
        public DateTime CycleDate { get; set; }
        #endregion Public Members

        #region Internal Methods

        /// <summary>
        /// Matches on both Code and RentCalendar through ? parameters and returns the first row's
        /// Description. With no match it returns an empty string; when several rows match, the
        /// query sets no order, so which one counts as first is not fixed.
        /// </summary>
        internal static string GetPeriodDescription(string periodCode, int rentCalendar)
        {
            string returnValue = "";
            var data = DataAccess.Database.Query<EquipmentRentCycle>("SELECT * FROM EquipmentRentCycle WHERE Code = ? AND RentCalendar = ?", periodCode, rentCalendar);
            if (data.Count > 0)
                returnValue = data[0].Description;
            return returnValue;
        }
        #endregion

    }
}
