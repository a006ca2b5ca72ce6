// Stand-in for the JNI side of Java.Lang.Object (no Java VM here): every peer has a handle in the
// Java side's table (Android.Host/JavaSide.cs); GetObject finds or makes the peer of a handle.
using System;
using System.Reflection;
using Android.Host;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object : IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr handle;
        bool bound;

        /// <summary>A managed object of its own gets its Java object on first use; a binding's gets it from SetHandle.</summary>
        public IntPtr Handle
        {
            get
            {
                lock (_members)
                    if (handle == IntPtr.Zero && !bound)
                    {
                        bound = true;
                        handle = JavaSide.Add(null, this);
                    }
                return handle;
            }
        }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;
        public Class Class => Class.FromType(GetType());

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            bound = true;
            handle = value;
            if (value != IntPtr.Zero) JavaSide.Bind(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T)(object)GetObject(handle, transfer, typeof(T));

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        /// <summary>The peer of the handle; a new wrapper of the most derived binding type when none exists.</summary>
        public static Object GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero) return null;
            var peer = JavaSide.PeerOf(handle);
            if (peer != null)
                return type.IsInstanceOfType(peer) ? peer : throw new InvalidCastException("Unable to convert instance of type '" + peer.GetType() + "' to type '" + type + "'.");
            Type t = null;
            foreach (var name in JavaSide.JavaClassesOf(handle))
                if (JavaSide.BindingType(name) is Type b && type.IsAssignableFrom(b)) { t = b; break; }
            t = t ?? type;
            if (t.IsInterface || t.IsAbstract)
                t = t.Assembly.GetType(t.FullName + "Invoker") ?? throw new InvalidCastException("No invoker for " + t);
            return (Object)Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
        }

        /// <summary>A Java array holding the values.</summary>
        public static Object FromArray<T>(T[] value)
            => value == null ? null : GetObject<Object>(JNIEnv.NewArray(value), JniHandleOwnership.TransferLocalRef);

        public T[] ToArray<T>() => (T[])JNIEnv.GetArray(Handle, JniHandleOwnership.DoNotTransfer, typeof(T));

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        object held;

        /// <summary>The .NET object this one holds (see ToJavaObject), or this object itself.</summary>
        public T ToNetObject<T>() => (T)(held ?? this);

        internal static Object Hold(object value) => new Object { held = value };
    }

    public static class JavaObjectExtensions
    {
        /// <summary>A Java object holding a .NET one, so it can go where Java objects go (adapters, filters).</summary>
        public static Object ToJavaObject<T>(this T value) => value == null ? null : value as Object ?? Object.Hold(value);
    }
}
