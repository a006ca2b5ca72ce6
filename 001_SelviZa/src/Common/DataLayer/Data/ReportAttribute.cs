/*
 * Attribute carrying an integer order and an optional reference table name, which defaults to an
 * empty string when it is omitted.
 */
using System;
namespace SelviZa.Common.DataLayer.Data
{
    public class ReportAttribute : Attribute
    {
        public ReportAttribute(int order, string referenceTable = "")
        {
            this.Order = order;
            ReferenceTable = referenceTable;
        }
        public int Order { get; set; }

        public string ReferenceTable { get; set; }

    }
}
