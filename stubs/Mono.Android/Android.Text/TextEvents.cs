// Stand-in for Android.Text's text-change event arguments and input types (no Android here), with Android's values.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }

        public IEnumerable<char> Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; private set; }
    }

    public interface IEditable : ISpannable { }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextVariationEmailAddress = 32, TextVariationPassword = 128,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
        DatetimeVariationDate = 16, DatetimeVariationTime = 32,
        TextFlagCapCharacters = 4096, TextFlagAutoComplete = 65536, TextFlagNoSuggestions = 524288,
    }
}
