// Stand-in for Android.Widget's buttons and checkable buttons (no Android here): a click on a checkable toggles it,
// and a radio button checked in a RadioGroup unchecks the group's other one.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : this(context) { }
    }

    public abstract partial class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal event Action<CompoundButton> GroupCheckedChange;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                GroupCheckedChange?.Invoke(this);
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // Always reports the click as handled; Android's CompoundButton returns what the base
            // PerformClick returns, which is false when no click handler is set.
            return true;
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; private set; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        // A click checks a radio button; it does not uncheck it.
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public partial class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
    }

    public partial class RadioGroup : LinearLayout
    {
        int checkedId = -1;
        bool protect;

        public RadioGroup(Context context) : base(context) { }

        public new event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            if (child is RadioButton r)
            {
                // Android's RadioGroup gives an added radio button that has no id a generated one;
                // this stub leaves Id as it is, so such a button's Id is what gets tracked as the
                // checked id.
                r.GroupCheckedChange += ButtonChanged;
                if (r.Checked) ButtonChanged(r);
            }
        }

        void ButtonChanged(CompoundButton b)
        {
            if (protect || !b.Checked) return;
            protect = true;
            if (checkedId != -1 && checkedId != b.Id && FindViewById(checkedId) is RadioButton old) old.Checked = false;
            protect = false;
            SetCheckedId(b.Id);
        }

        void SetCheckedId(int id)
        {
            checkedId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public void Check(int id)
        {
            if (id != -1 && id == checkedId) return;
            if (checkedId != -1 && FindViewById(checkedId) is RadioButton old) { protect = true; old.Checked = false; protect = false; }
            if (id != -1 && FindViewById<RadioButton>(id) is RadioButton b) { protect = true; b.Checked = true; protect = false; }
            SetCheckedId(id);
        }

        public void ClearCheck() => Check(-1);

        public new partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; private set; }
        }
    }
}
