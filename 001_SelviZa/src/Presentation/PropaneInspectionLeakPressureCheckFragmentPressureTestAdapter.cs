/*
 * Adapter for the regulator pressure-test spinner. It wraps the caller's list of regulator tests
 * and labels each entry using the regulator type looked up by regulator in the supplied
 * dictionary. The closed spinner shows the type's code before the regulator value, while the open
 * list shows the type's description, or an auto-identify label when the regulator is unknown.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    public class PropaneInspectionLeakPressureCheckFragmentPressureTestAdapter : BaseAdapter<TransactionPropaneInspectionRegulatorTest>
    {
        /// <summary>
        /// The list is held by reference, so changes the caller makes show up once the adapter is
        /// notified.
        /// </summary>
        List<TransactionPropaneInspectionRegulatorTest> data;

        Activity context;
        Dictionary<string, PropaneRegulatorType> regulatorTypeDictionary;

        public PropaneInspectionLeakPressureCheckFragmentPressureTestAdapter(Activity activity, List<TransactionPropaneInspectionRegulatorTest> pressureTests, Dictionary<string, PropaneRegulatorType> regulatorTypeDictionary) : base()
        {
            this.context = activity;
            this.data = pressureTests;
            this.regulatorTypeDictionary = regulatorTypeDictionary;
        }

        public override int Count
        {
            get
            {
                return this.data.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return this.data[position].ToString();
        }

        public override long GetItemId(int position)
        {
            // The row id is the test's own ID.
            return this.data.ElementAt(position).ID;
        }

        public override TransactionPropaneInspectionRegulatorTest this[int position]
        {
            get
            {
                // Positions outside the list give null instead of throwing.
                if (position < 0 || position >= this.data.Count)
                {
                    return null;
                }

                return this.data[position];
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? this.context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, parent, false);

            PropaneRegulatorType regulatorType = null;
            regulatorTypeDictionary.TryGetValue(data[position].Regulator, out regulatorType);
            // Position 0 shows the bare regulator value, and later rows get a prefix. Example:
            // regulator "R2" whose type description is "Two stage" shows "Two stage - R2"; if "R2"
            // is not in the dictionary, the row shows the AutoIdentify text followed by " - R2".
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = (position > 0 ? (regulatorType != null ? regulatorType.Description : view.Context.GetString(Resource.String.AutoIdentify)) + " - " : "") + data[position].Regulator;

            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? this.context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, parent, false);
            PropaneRegulatorType regulatorType = null;
            regulatorTypeDictionary.TryGetValue(data[position].Regulator, out regulatorType);
            // When the dictionary has no match, the row shows the regulator value alone, with no
            // code prefix.
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = (regulatorType != null ? regulatorType.Code + " - " : "") + data[position].Regulator;

            return view;
        }
    }
}
