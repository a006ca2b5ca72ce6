// Stands in for Android's Android.App.Dialog, AlertDialog, ProgressDialog and DatePickerDialog (no Android here): shown dialogs are kept on the device for the host to show and answer.
using System;
using System.Linq;
using Android.Content;
using Android.Host;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal string TitleText;

        public Dialog(Context context) { Context = context; Cancelable = true; }

        public Context Context { get; private set; }
        internal bool Cancelable;

        public void SetTitle(int titleId) { TitleText = Context.GetString(titleId); }
        public void SetCancelable(bool flag) { Cancelable = flag; }

        public void Show() { lock (Device.Dialogs) if (!Device.Dialogs.Contains(this)) Device.Dialogs.Add(this); }
        /// <summary>
        /// Hide removes the dialog from the device's list exactly as Dismiss does, whereas
        /// Android's Hide only hides the window and keeps the dialog alive.
        /// </summary>
        public void Hide() { lock (Device.Dialogs) Device.Dialogs.Remove(this); }
        public void Dismiss() { Hide(); }
        public void Cancel() { Dismiss(); }

        internal virtual bool Answer(string button) { return false; }
        internal virtual string Describe() { return "dialog: " + TitleText; }
    }

    public class AlertDialog : Dialog
    {
        internal string Message;
        readonly (string text, Action<int> click)[] buttons = new (string, Action<int>)[3];
        static readonly string[] kinds = { "positive", "negative", "neutral" };

        protected AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) { Message = message; }

        internal void SetButton(DialogButtonType which, string text, Action<int> click) { buttons[-1 - (int)which] = (text, click); }

        // A question for the user (buttons, and no progress going on behind it).
        internal bool AwaitsAnswer => !(this is ProgressDialog) && buttons.Any(b => b.text != null);

        // A button answers by its kind or its text; like Android, the dialog closes after the button's handler.
        internal override bool Answer(string button)
        {
            for (int i = 0; i < 3; i++)
                if (buttons[i].text != null && (kinds[i] == button.ToLowerInvariant() || buttons[i].text == button))
                {
                    buttons[i].click?.Invoke(-1 - i);
                    Dismiss();
                    return true;
                }
            return false;
        }

        internal override string Describe()
        {
            string s = "dialog:" + (TitleText != null ? " " + TitleText : "") + (Message != null ? (TitleText != null ? " - " : " ") + Message : "");
            for (int i = 0; i < 3; i++)
                if (buttons[i].text != null) s += " [" + kinds[i] + ": " + buttons[i].text + "]";
            return s;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog dialog;

            public Builder(Context context) { this.context = context; dialog = new AlertDialog(context); }

            public Builder SetTitle(int titleId) { dialog.SetTitle(titleId); return this; }
            public Builder SetTitle(string title) { dialog.TitleText = title; return this; }
            public Builder SetMessage(int messageId) { dialog.Message = context.GetString(messageId); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            /// <summary>
            /// Both icon setters drop their argument in this stub; Android shows the icon beside
            /// the dialog's title.
            /// </summary>
            public Builder SetIcon(int iconId) { return this; }
            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) { return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(which, text, handler == null ? (Action<int>)null : w => handler(dialog, new DialogClickEventArgs(w)));
                return this;
            }
            Builder Button(DialogButtonType which, string text, IDialogInterfaceOnClickListener listener)
            {
                dialog.SetButton(which, text, listener == null ? (Action<int>)null : w => listener.OnClick(dialog, w));
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Positive, context.GetString(textId), handler); }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Positive, text, handler); }
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) { return Button(DialogButtonType.Positive, context.GetString(textId), listener); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Negative, context.GetString(textId), handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Negative, text, handler); }
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener) { return Button(DialogButtonType.Negative, context.GetString(textId), listener); }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Neutral, context.GetString(textId), handler); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(DialogButtonType.Neutral, text, handler); }

            /// <summary>
            /// Create gives back the one dialog the builder has filled since construction, so a
            /// second call returns the same object; Android's Create builds a new dialog on each
            /// call.
            /// </summary>
            public AlertDialog Create() { return dialog; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        public bool Indeterminate { get; set; }
        public int Max { get; set; }
        public int Progress { get; set; }
        /// <summary>
        /// The style is ignored in this stub; Describe shows the count whenever Indeterminate is
        /// false, whereas Android draws a spinner or a horizontal bar as chosen.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }

        internal override string Describe() { return base.Describe() + (Indeterminate ? "" : " (" + Progress + "/" + Max + ")"); }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1,
    }

    // Answered with its OK button, which sets the date the dialog was opened with.
    public class DatePickerDialog : AlertDialog
    {
        DateTime date;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            SetButton(DialogButtonType.Positive, "OK", w => callBack?.Invoke(this, new DateSetEventArgs(date)));
            SetButton(DialogButtonType.Negative, "Cancel", null);
        }

        internal override string Describe() { return base.Describe() + " date " + date.ToString("yyyy-MM-dd"); }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; private set; }
        }
    }
}
