// Stand-in-only host API (no Android here): the text the host prints for an activity's views, and the user's acts on them.
// Call these on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Host
{
    public static class Screen
    {
        // Each view the activity looked up (or added in code), in lookup order: `idName Type "text" state`, and the rows of lists and spinners.
        public static string Describe(Activity activity)
        {
            var sb = new StringBuilder();
            foreach (var v in Views(activity.Content, false).Where(v => v.LookupOrder != 0).OrderBy(v => v.LookupOrder))
            {
                sb.Append(Name(v)).Append(' ').Append(v.GetType().Name);
                if (v is TextView t) sb.Append(' ').Append(Quote(t.Text));
                if (!v.Enabled) sb.Append(" disabled");
                if (!v.IsShown) sb.Append(" hidden");
                if (v is CompoundButton c && c.Checked) sb.Append(" checked");
                if (v.Selected) sb.Append(" selected");
                if (v is RatingBar r) sb.Append(" rating=").Append(r.Rating);
                else if (v is ProgressBar p) sb.Append(" progress=").Append(p.Progress).Append('/').Append(p.Max);
                if (v is AbsSpinner s && s.SelectedItemPosition >= 0) sb.Append(" selected=").Append(s.SelectedItemPosition);
                if (v is AbsListView l && l.CheckedItemPosition >= 0) sb.Append(" selected=").Append(l.CheckedItemPosition);
                sb.AppendLine();
                var rows = v is AdapterView a ? a.Rows() : v is AutoCompleteTextView ac && ac.Adapter != null && ac.DropDownShown ? Suggestions(ac) : null;
                for (int i = 0; rows != null && i < rows.Count; i++)
                {
                    sb.Append("  [").Append(i).Append("] ").Append(string.Join(" | ", Views(rows[i], true).OfType<TextView>().Where(x => x.IsShown).Select(x => Quote(x.Text) + (x is CompoundButton b && b.Checked ? " checked" : ""))));
                    if (v is AbsListView lv && lv.ChoiceMode == ChoiceMode.Multiple && lv.IsItemChecked(i)) sb.Append(" checked");
                    sb.AppendLine();
                }
            }
            var bar = activity.ActionBar;
            if (bar.Tabs.Count > 0) sb.AppendLine("tabs: " + string.Join(" | ", bar.Tabs.Select((t, i) => "[" + i + "] " + Quote(t.Text) + (t == bar.Selected ? " selected" : ""))));
            return sb.ToString();
        }

        // The user picks a tab of the activity's action bar.
        public static bool Tab(Activity activity, int index)
        {
            if (index < 0 || index >= activity.ActionBar.Tabs.Count) return false;
            activity.ActionBar.Tabs[index].Select();
            return true;
        }

        // The view of the activity with that id name (or "#number" for an id made in code); views it looked up come first.
        public static View Find(Activity activity, string idName)
        {
            int id = idName.StartsWith("#") ? int.Parse(idName.Substring(1)) : Ids.IdOf("id", idName);
            var root = activity.Content;
            var all = Views(root, false).Where(v => v.LookupOrder != 0).OrderBy(v => v.LookupOrder).Concat(Views(root, true));
            // (or by the name it is shown with: a framework id, such as android.R.id.list, whose name the app's ids use too)
            var found = all.Where(v => (v.Id == id && id != 0) || Name(v) == idName).ToList();
            return found.FirstOrDefault(v => v.IsShown) ?? found.FirstOrDefault();
        }

        public static bool Tap(View view)
        {
            if (!Usable(view)) return false;
            if (view.FocusableInTouchMode) view.RequestFocus();
            if (!view.HasClickHandlers && !view.HasTouchHandlers && !(view is CompoundButton) && RowOf(view, out var list, out int position))
                return list is AbsListView l ? l.TapRow(position) : ((AbsSpinner)list).PickRow(position);
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0));
            if (view.HasTouchHandlers) System.Threading.Thread.Sleep(100);    // a finger's tap lasts a moment (press-and-hold counters start on Down)
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 0, 0));
            return true;
        }

        public static bool LongTap(View view)
        {
            if (!Usable(view)) return false;
            if (!view.HasLongClickHandlers && RowOf(view, out var list, out int position))
                return list.PerformItemLongClick(list.Rows()[position], position, list.RawAdapter.GetItemId(position));
            view.PerformLongClick();
            return true;
        }

        // Types into a text field as the user would (through its filters and text events), then presses Done if asked and the field answers it.
        public static bool Type(View view, string text, bool done = true)
        {
            if (!Usable(view) || !(view is EditText field)) return false;
            field.RequestFocus();
            field.Type(text);
            if (field is AutoCompleteTextView ac && ac.Adapter is IFilterable f && text.Length >= ac.Threshold)
            {
                f.Filter.InvokeFilter(new Android.Text.SpannableString(text));
                ac.ShowDropDown();
            }
            if (done && field.HasEditorActionHandlers) field.OnEditorAction(ImeAction.Done);
            return true;
        }

        // Spinner: selects the row; list: taps the row; auto-complete field: picks the suggestion.
        public static bool Pick(View view, int row)
        {
            if (!Usable(view)) return false;
            switch (view)
            {
                case AbsSpinner s when row >= 0 && row < s.Count: return s.PickRow(row);
                case AbsListView l when row >= 0 && row < l.Rows().Count: return l.TapRow(row);
                case AutoCompleteTextView a when a.Adapter != null && row >= 0 && row < a.Adapter.Count: a.PickSuggestion(row); return true;
            }
            return false;
        }

        public static bool Check(View view)
        {
            if (!Usable(view) || !(view is CompoundButton b)) return false;
            return b.PerformClick();
        }

        // The user signs across the view with a finger: down, a zigzag of moves over its width, up.
        public static bool Sign(View view)
        {
            if (!Usable(view)) return false;
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, view.Width * 0.1f, view.Height * 0.5f));
            for (int i = 1; i <= 12; i++)
                view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, view.Width * (0.1f + 0.8f * i / 12), view.Height * (i % 2 == 0 ? 0.2f : 0.8f)));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, view.Width * 0.9f, view.Height * 0.2f));
            return true;
        }

        static bool Usable(View view) => view != null && view.Enabled && view.IsShown;

        static string Name(View v) => Ids.NameOf(v.Id) ?? (v.Id != 0 ? "#" + v.Id : "-");

        static string Quote(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        // The view and those inside it, in child order; rows of lists only when asked.
        static IEnumerable<View> Views(View view, bool rows)
        {
            if (view == null) yield break;
            yield return view;
            if (view is ViewGroup g)
                foreach (var c in g.children.ToArray().Concat(rows && g is AdapterView a ? a.Rows() : Enumerable.Empty<View>()))
                    foreach (var d in Views(c, rows)) yield return d;
        }

        static IReadOnlyList<View> Suggestions(AutoCompleteTextView ac) =>
            Enumerable.Range(0, ac.Adapter.Count).Select(i => ac.Adapter.GetView(i, null, null)).ToList();

        // The list a view is a row of (or is inside a row of), and the row's position.
        static bool RowOf(View view, out AdapterView list, out int position)
        {
            for (View v = view; v?.Parent is View p; v = p)
                if (p is AdapterView a && (position = a.Rows().ToList().IndexOf(v)) >= 0)
                {
                    list = a;
                    return true;
                }
            list = null;
            position = -1;
            return false;
        }
    }
}
