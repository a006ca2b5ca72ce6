/*
 * Records one billable block of work on an invoice: a work billing code and ID, the equipment
 * service and serial number, a rate, the hours, and optional start and end clock times. The two
 * time setters share one rule: once both times are present and Hours is still zero, Hours is
 * derived from their difference. Status reads the same two times to report the clock state.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionWorkTime : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public long WorkBillingId { get; set; }
        public decimal Hours { get; set; }
        public decimal Rate { get; set; }
        public long EquipmentServiceId { get; set; }
        public long EquipmentId { get; set; }

        public string WorkBillingCode { get; set; } = "";
        public string EquipmentServiceCode { get; set; } = "";
        public string SerialNumber { get; set; } = "";

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }
        public int Iteration { get; set; }

        public string Notes { get; set; } = "";

        private DateTime? startTime;
        public DateTime? StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
                
                // Hours is derived only while it is zero, so a typed or earlier value is never
                // overwritten by later time changes. For example, 08:00 to 09:20 gives 1.3333
                // hours, which rounds to 1.33.
                if (startTime.HasValue && endTime.HasValue && Hours == 0)
                {
                    Hours = Convert.ToDecimal(Math.Round((endTime.Value - startTime.Value).TotalHours, 2, MidpointRounding.AwayFromZero));
                }
            }
        }

        private DateTime? endTime;
        public DateTime? EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;

                // Same rule as the StartTime setter, so whichever time is set second triggers the
                // calculation. An end earlier than the start yields negative hours.
                if (startTime.HasValue && endTime.HasValue && Hours == 0)
                {
                    Hours = Convert.ToDecimal(Math.Round((endTime.Value - startTime.Value).TotalHours, 2, MidpointRounding.AwayFromZero));
                }
            }
        }

        public WorkTimeClockStatus Status
        {
            get
            {
                var returnValue = WorkTimeClockStatus.NotStarted;

                // An EndTime with no StartTime still reports NotStarted, because the end is
                // checked only once a start exists.
                if (StartTime != null)
                {
                    returnValue = EndTime != null ? WorkTimeClockStatus.Completed : WorkTimeClockStatus.Started;
                }

                return returnValue;
            }
        }       
    }
}
