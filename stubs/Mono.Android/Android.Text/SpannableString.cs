// Stand-in for Android.Text's spanned text (no Android here): plain text; spans are kept but draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence { }

    public interface ISpannable : ISpanned { }

    public enum SpanTypes { Composing = 256, ExclusiveExclusive = 33 }

    public partial class SpannableString : Java.Lang.Object, ISpannable
    {
        readonly string text;

        public SpannableString(string text) { this.text = text ?? ""; }
        public SpannableString(ICharSequence source) : this(source?.ToString()) { }

        /// <summary>
        /// Spans are dropped here, unlike Android, which keeps them for later queries and drawing.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }

        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(text.Substring(start, end - start));
        public override string ToString() => text;
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => text.GetEnumerator();
    }
}
