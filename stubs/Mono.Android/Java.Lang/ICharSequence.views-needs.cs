// Placeholder (ma-views) for Java.Lang.ICharSequence, as the views use it; the owner's version replaces it.
using System.Collections.Generic;

namespace Java.Lang
{
    public partial interface ICharSequence : Android.Runtime.IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
    }
}
