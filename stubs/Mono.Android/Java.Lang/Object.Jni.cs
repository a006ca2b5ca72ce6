// Stand-in for the JNI side of Java.Lang.Object (no Java VM here): see stubs/Mono.Android.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object
    {
        static long lastHandle;
        IntPtr handle;

        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero)
                    handle = new IntPtr(System.Threading.Interlocked.Increment(ref lastHandle));
                return handle;
            }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }
    }
}
