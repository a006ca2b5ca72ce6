/*
 * Delivery order tracking states in two numbering schemes: the Old_ members run 1 to 9, each with
 * Description text, and the newer members step by 10 from 10 to 90, with InProgress at 65 between
 * WorkStarted and Completed.
 */
using System.ComponentModel;

namespace SelviZa.Data.Data
{
    public enum DeliveryOrderTrackingType
    {
        [Description("Created")]
        Old_Created = 1,
        [Description("Assigned")]
        Old_Assigned = 2,
        [Description("Received")]
        Old_Received = 3,
        [Description("Completed")]
        Old_Completed = 4,
        [Description("Uploaded")]
        Old_Uploaded = 5,
        [Description("Posted")]
        Old_Posted = 6,
        [Description("Unscheduled")]
        Old_Unscheduled = 7,
        [Description("Traveling")]
        Old_Traveling = 8,
        [Description("Work Started")]
        Old_WorkStarted = 9,
        /// <summary>
        /// The order differs from the old scheme: Unscheduled (30) comes before Received (40),
        /// while Old_Unscheduled (7) follows Old_Received (3).
        /// </summary>
        Created = 10,
        Assigned = 20,
        Unscheduled = 30,
        Received = 40,
        Traveling = 50,
        [Description("Work Started")]
        WorkStarted = 60,
        [Description("In Progress")]
        InProgress = 65,
        Completed = 70,
        Uploaded = 80,
        Posted = 90,
    }
}
