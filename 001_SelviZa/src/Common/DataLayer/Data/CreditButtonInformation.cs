using Android.Graphics;
using Android.Text.Util;
using Android.Views;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// One row of the customer's billing and delivery information lists: a label and a value, or
    /// a single line with its own alignment and colour.
    /// </summary>
    public class CreditButtonInformation
    {
        public string Label { get; set; }
        public string Value { get; set; } = "";
        public GravityFlags Gravity { get; set; } = GravityFlags.Left;
        public Color? TextColor { get; set; }
        public MatchOptions LinkMask { get; set; }

        public CreditButtonInformation(string label, string value = "")
        {
            Label = label;
            Value = value;
        }

        public CreditButtonInformation(string label, string value, MatchOptions linkMask) : this(label, value)
        {
            LinkMask = linkMask;
        }

        public CreditButtonInformation(string label, GravityFlags gravity, Color textColor) : this(label)
        {
            Gravity = gravity;
            TextColor = textColor;
        }
    }
}
