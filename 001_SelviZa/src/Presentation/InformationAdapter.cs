/*
 * Holds rows of label and value text and binds them into a list view. CreditButtonInformation
 * carries each row's two texts plus the placement, colour and link detection to apply, and
 * InformationAdapter reads a list of those rows by position to fill a recycled or newly inflated
 * CreditButtonInformationListRow layout. The adapter keeps a reference to the caller's list, so
 * each row shows whatever that list holds when the row is drawn.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Text.Util;
using Android.Views;
using Android.Widget;

namespace SelviZa.Presentation
{
    /// <summary>
    /// One row of the customer's billing or delivery information: a label and its value, or a
    /// single line placed and coloured as given.
    /// </summary>
    public class CreditButtonInformation
    {
        public string Column1 { get; set; }
        /// <summary>
        /// Defaults to empty, so a single-line row leaves the value column blank.
        /// </summary>
        public string Column2 { get; set; } = "";
        public GravityFlags Gravity { get; set; } = GravityFlags.Left;
        public Color Color { get; set; } = Color.Black;
        /// <summary>
        /// Left at its default of zero, no link detection is set on the value column.
        /// </summary>
        public MatchOptions LinkMask { get; set; }

        public CreditButtonInformation(string column1, string column2 = "")
        {
            // Null texts become empty strings, so GetView never assigns a null text.
            Column1 = column1 ?? "";
            Column2 = column2 ?? "";
        }

        public CreditButtonInformation(string column1, string column2, MatchOptions linkMask) : this(column1, column2)
        {
            LinkMask = linkMask;
        }

        /// <summary>
        /// For single-line rows: Column2 stays empty, and only the first column takes the given
        /// gravity and colour.
        /// </summary>
        public CreditButtonInformation(string column1, GravityFlags gravity, Color color) : this(column1)
        {
            Gravity = gravity;
            Color = color;
        }
    }

    public class InformationAdapter : BaseAdapter<CreditButtonInformation>
    {
        private LayoutInflater inflater;
        private List<CreditButtonInformation> information;

        public InformationAdapter(LayoutInflater inflater, List<CreditButtonInformation> information)
        {
            this.inflater = inflater;
            this.information = information;
        }

        public override CreditButtonInformation this[int position] => information[position];

        public override int Count => information.Count;

        /// <summary>
        /// The id is just the position, so it does not follow a row that moves when rows are
        /// inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its old texts and settings, but every property is set again
            // below, so nothing from its former row remains.
            View view = convertView ?? inflater.Inflate(Resource.Layout.CreditButtonInformationListRow, parent, false);
            TextView column1 = view.FindViewById<TextView>(Resource.Id.lblColumn1);
            column1.Text = information[position].Column1;
            column1.Gravity = information[position].Gravity;
            column1.SetTextColor(information[position].Color);
            // The mask is set before the text because a TextView applies auto-link detection when
            // its text is set.
            view.FindViewById<TextView>(Resource.Id.lblColumn2).AutoLinkMask = information[position].LinkMask;
            view.FindViewById<TextView>(Resource.Id.lblColumn2).Text = information[position].Column2;
            return view;
        }
    }
}
