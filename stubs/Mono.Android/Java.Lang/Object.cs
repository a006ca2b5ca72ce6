// Stands in for Xamarin.Android's Java.Lang.Object (no Java VM here): the base of every Java peer; the JNI side (Object.Jni.cs, Java.Interop) maps handles back to their objects.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IDisposable
    {
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public virtual void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(int value) { return new Integer(value); }
        public static implicit operator Object(long value) { return new Long(value); }
        public static explicit operator int(Object value) { return ((Integer)value).IntValue(); }
        public static explicit operator long(Object value) { return ((Long)value).LongValue(); }
    }
}
