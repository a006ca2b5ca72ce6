using System;
using Android.Runtime;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The base of the report objects that hand themselves to their print screen as a
    /// Java-serializable intent extra; each writes and reads its own fields.
    /// </summary>
    public class BaseObject : Java.Lang.Object, Java.IO.ISerializable
    {
        public BaseObject()
        {
        }

        public BaseObject(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
