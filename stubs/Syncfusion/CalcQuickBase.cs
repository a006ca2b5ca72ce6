// Stand-in for Syncfusion.Calculate's CalcQuickBase (a paid library, not served here): keyed cells whose
// values are numbers or, when they start with "=", formulas over the other cells (named as [key]),
// computed by Syncfusion.CalculateEngine on the NCalc package.
using System;
using System.Collections.Generic;

namespace Syncfusion.Calculate
{
    public class CalcQuickBase
    {
        readonly Dictionary<string, string> cells = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Sets a cell; gets its value, computed when it holds a formula.</summary>
        public string this[string key]
        {
            get
            {
                string value;
                if (!cells.TryGetValue(key, out value)) return "";
                return value.StartsWith("=") ? CalculateEngine.Formula.Compute(value.Substring(1), name => this[name]) : value;
            }
            set { cells[key] = value; }
        }
    }
}
