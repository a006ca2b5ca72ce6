/*
 * Sorts nullable dates ascending with every null placed after all real dates; two nulls compare
 * equal.
 */
using System;
using System.Collections.Generic;

namespace SelviZa.Common.DataLayer.Utility
{
    public class EmptyDatesAreLast : IComparer<DateTime?>
    {
        public EmptyDatesAreLast() { }

        public int Compare(DateTime? x, DateTime? y)
        {
            if (!(y.HasValue) && (x.HasValue))
                return -1;
            if ((y.HasValue) && !(x.HasValue))
                return 1;
            // Here both values are present.
            if (x.HasValue || y.HasValue)
            {
                return DateTime.Compare(x.Value, y.Value);
            }
            else
            {
                return 0;
            }
        }
    }
}
