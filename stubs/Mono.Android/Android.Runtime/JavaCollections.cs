// Stand-in for Android.Runtime.JavaList/JavaDictionary (no Java VM here): a java.util.List or Map
// on the Java side is a List<object>/Dictionary<object, object> of Java-side values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Host;

namespace Android.Runtime
{
    public static class JavaList<T>
    {
        public static IntPtr ToLocalJniHandle(IList<T> items)
            => items == null ? IntPtr.Zero : JavaSide.Ref(items.Select(i => JavaSide.ToJava(i)).ToList());

        /// <summary>
        /// Returns a managed copy, so later changes on either side are not seen by the other,
        /// whereas Android's JavaList wraps the live Java list.
        /// </summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var java = (IList)JavaSide.Deref(handle);
            var list = java?.Cast<object>().Select(i => (T)JavaSide.ToManaged(i, typeof(T))).ToList();
            if (transfer == JniHandleOwnership.TransferLocalRef) JNIEnv.DeleteLocalRef(handle);
            return list;
        }
    }

    public static class JavaDictionary<K, V>
    {
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> items)
            => items == null ? IntPtr.Zero : JavaSide.Ref(items.ToDictionary(p => JavaSide.ToJava(p.Key), p => JavaSide.ToJava(p.Value)));

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var java = (IDictionary)JavaSide.Deref(handle);
            var map = java?.Cast<DictionaryEntry>().ToDictionary(p => (K)JavaSide.ToManaged(p.Key, typeof(K)), p => (V)JavaSide.ToManaged(p.Value, typeof(V)));
            if (transfer == JniHandleOwnership.TransferLocalRef) JNIEnv.DeleteLocalRef(handle);
            return map;
        }
    }
}
