// Stand-in for Android.Widget.TextView and EditText (no Android here): keeps the text, runs it through the input filters
// and raises the text and editor events, as Android does when text is set or typed.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public partial class TextView : View
    {
        string text = "";
        IInputFilter[] filters = new IInputFilter[0];
        int selectionStart, selectionEnd;

        public TextView(Context context) : base(context) { }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Text
        {
            get => text;
            set => SetText(value, BufferType.Normal);
        }

        public ICharSequence TextFormatted
        {
            get => new SpannableString(text);
            set => SetText(value, BufferType.Normal);
        }

        public void SetText(string value) => SetText(value, BufferType.Normal);
        public void SetText(int resid) => SetText(Context.GetString(resid), BufferType.Normal);
        public void SetText(ICharSequence value, BufferType type) => SetText(value?.ToString(), type);

        // Android runs set text through the filters as if typed into an empty field, then puts the cursor at its start.
        public void SetText(string value, BufferType type)
        {
            Replace(0, text.Length, RunFilters(value ?? "", new SpannableString(""), 0, 0), true);
            selectionStart = selectionEnd = 0;
        }

        string RunFilters(string source, ISpanned dest, int dstart, int dend)
        {
            foreach (var f in filters)
            {
                var r = f.FilterFormatted(new SpannableString(source), 0, source.Length, dest, dstart, dend);
                if (r != null) source = r.ToString();
            }
            return source;
        }

        // Android's editable text skips an edit that changes nothing; setting the text always tells.
        void Replace(int start, int end, string source, bool always = false)
        {
            if (start == end && source.Length == 0 && !always) return;
            text = text.Substring(0, start) + source + text.Substring(end);
            selectionStart = selectionEnd = start + source.Length;
            TextChanged?.Invoke(this, new TextChangedEventArgs(new SpannableString(text), start, end - start, source.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(text)));
        }

        // The host types: the text goes in at the cursor, a character at a time, through the filters.
        internal void Type(string typed)
        {
            Replace(0, text.Length, RunFilters("", new SpannableString(text), 0, text.Length));
            foreach (var c in typed.Where(Typeable))
            {
                int at = System.Math.Min(selectionStart, text.Length), to = System.Math.Max(at, System.Math.Min(selectionEnd, text.Length));
                Replace(at, to, RunFilters(c.ToString(), new SpannableString(text), at, to));
            }
        }

        // The keys the keyboard for the field's input type has (a number pad has no letters).
        bool Typeable(char c)
        {
            var t = InputType;
            switch ((int)t & 15)
            {
                case (int)InputTypes.ClassNumber:
                    return char.IsDigit(c) || (c == '-' && t.HasFlag(InputTypes.NumberFlagSigned)) || (c == '.' && t.HasFlag(InputTypes.NumberFlagDecimal));
                case (int)InputTypes.ClassPhone:
                    return char.IsDigit(c) || "+-*#(),./N; ".Contains(c);
                case (int)InputTypes.ClassDatetime:
                    return char.IsDigit(c) || "/:-. ".Contains(c);
            }
            return true;
        }

        internal bool HasEditorActionHandlers => EditorAction != null;

        public void OnEditorAction(ImeAction actionCode)
        {
            // This only raises EditorAction. When no handler takes the action, Android's TextView
            // also moves focus for Next and Previous and hides the keyboard for Done.
            EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode));
        }

        /// <summary>
        /// A null array clears the filters here; Android's TextView throws IllegalArgumentException
        /// for null.
        /// </summary>
        public void SetFilters(IInputFilter[] value) { filters = value ?? new IInputFilter[0]; }

        public int SelectionStart => selectionStart;

        public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;
        public void SetRawInputType(InputTypes type) { InputType = type; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual Android.Text.Util.MatchOptions AutoLinkMask { get; set; }
        public void SetImeActionLabel(string label, ImeAction actionId) { }
        public void SetSingleLine() { }
        public void SetSingleLine(bool singleLine) { }
        public void SetSelectAllOnFocus(bool selectAllOnFocus) { }

        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();
        public void SetTextColor(Color color) { CurrentTextColor = color.ToArgb(); }
        public void SetTextAppearance(Context context, int resId) { }
        public void SetTextAppearance(int resId) { }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId) { Handled = handled; ActionId = actionId; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; private set; }
        }

        internal void SetSelection(int start, int end)
        {
            // A start after end is rejected here, though Android accepts it as a backwards
            // selection. Out-of-range values throw .NET's IndexOutOfRangeException, where Android
            // throws java.lang.IndexOutOfBoundsException.
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfRangeException("setSelection " + start + ", " + end + " out of range");
            selectionStart = start; selectionEnd = end;
        }

        class Editable : SpannableString, IEditable
        {
            public Editable(string text) : base(text) { }
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = true; }

        public void SetSelection(int index) => SetSelection(index, index);
        public new void SetSelection(int start, int stop) => base.SetSelection(start, stop);
        public void SelectAll() => SetSelection(0, Text.Length);
    }

    public partial class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public IListAdapter Adapter { get; set; }
        public int Threshold { get; set; } = 2;
        internal bool DropDownShown;
        public void ShowDropDown() { DropDownShown = true; }

        // The host picks a suggestion: its text replaces the typed text and ItemClick is raised.
        internal void PickSuggestion(int position)
        {
            DropDownShown = false;
            var item = Adapter.GetItem(position);
            Text = item?.ToString();
            // Null is passed for the parent and the clicked view, which Android fills with the
            // drop-down list and the picked row.
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
        }
    }
}
