// Stand-in for java.lang.Enum (no Java VM here): base of bound Java enums; the constants live on
// the Java side and keep one peer each, so == compares constants.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
