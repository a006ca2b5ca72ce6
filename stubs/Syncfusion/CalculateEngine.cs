// Stand-in for Syncfusion.CalculateEngine (a paid library, not served here): computes a formula with the
// NCalc package, each name in it taking the value of the cell of that name.
using System;
using System.Globalization;
using NCalc;

namespace Syncfusion.CalculateEngine
{
    internal static class Formula
    {
        public static string Compute(string formula, Func<string, string> cell)
        {
            try
            {
                var expression = new Expression(formula, ExpressionOptions.DecimalAsDefault);
                expression.EvaluateParameter += (name, args) =>
                {
                    string value = cell(name);
                    decimal number;
                    args.Result = decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out number) ? number : (object)value;
                };
                return Convert.ToString(expression.Evaluate(), CultureInfo.CurrentCulture);
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
