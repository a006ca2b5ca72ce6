/*
 * Describes one printable statement line: its text, Printer font and justification, plus a date,
 * item number and sort order.
 */
using System;
using static SelviZa.BusinessLayer.Printer;

namespace SelviZa.Common.BusinessLayer
{
    public class StatementLine
    {
        public Font Font { get; set; }
        public Justification Justification { get; set; }
        public string Text { get; set; }
        public DateTime Date { get; set; }
        public int ItemNumber { get; set; }
        public int SortOrder { get; set; }
    }
}
