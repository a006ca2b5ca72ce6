// Stand-in for Android.Text's input filters (no Android here): a TextView runs typed and set text through them, as Android does.
using System;
using Java.Lang;

namespace Android.Text
{
    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        readonly int max;

        public InputFilterLengthFilter(int max) { this.max = max; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            int keep = max - (dest.Length() - (dend - dstart));
            if (keep <= 0) return new SpannableString("");
            if (keep >= end - start) return null;
            // Unlike Android, which backs off one char so a surrogate pair is never split, this
            // cut may end between the pair's two halves.
            return new SpannableString(source.ToString().Substring(start, keep));
        }
    }

    public partial class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var s = source.ToString().Substring(start, end - start);
            return s == s.ToUpperInvariant() ? null : new SpannableString(s.ToUpperInvariant());
        }
    }
}
