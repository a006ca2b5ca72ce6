// Stand-in for Android.Runtime.JNIEnv (no Java VM here): strings, arrays, classes and calls go
// to the Java side's table of handles (Android.Host/JavaSide.cs).
using System;
using Android.Host;
using Java.Interop;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JavaSide.Ref(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var s = JavaSide.Deref(value)?.ToString();
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(value);
            return s;
        }

        public static void DeleteLocalRef(IntPtr handle) => JavaSide.Delete(handle);
        /// <summary>
        /// Returns the handle itself, whereas real JNI makes a new global reference that is
        /// separate from the one passed.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;
        public static void DeleteGlobalRef(IntPtr handle) => JavaSide.Delete(handle);
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        public static IntPtr GetObjectClass(IntPtr handle) => JavaSide.ClassRef(JavaSide.ClassNameOf(handle));
        public static bool IsInstanceOf(IntPtr handle, IntPtr klass) => JavaSide.IsInstanceOf(handle, JavaSide.ClassNameOfClass(klass));
        public static string GetClassNameFromInstance(IntPtr handle) => JavaSide.ClassNameOf(handle)?.Replace('/', '.');
        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) => new IntPtr(JavaSide.MethodId(name + "." + signature));

        /// <summary>Allocates a Java object of a class generated for a managed type (an implementor).</summary>
        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] args)
            => JavaSide.New(jniClassName, generated: true);

        public static unsafe void FinishCreateInstance(IntPtr handle, string signature, params JValue[] args)
        {
            fixed (JValue* p = args) JavaSide.Init(handle, signature, JavaSide.Args(signature, (JniArgumentValue*)p));
        }

        static unsafe object Call(IntPtr self, IntPtr method, JValue* args)
        {
            var member = JavaSide.MethodOf(method);
            return JavaSide.CallVirtual(self, member, JavaSide.Args(member, (JniArgumentValue*)args));
        }

        public static unsafe void CallVoidMethod(IntPtr self, IntPtr method) => Call(self, method, null);
        public static unsafe void CallVoidMethod(IntPtr self, IntPtr method, JValue* args) => Call(self, method, args);
        public static unsafe bool CallBooleanMethod(IntPtr self, IntPtr method) => (bool)Call(self, method, null);
        public static unsafe bool CallBooleanMethod(IntPtr self, IntPtr method, JValue* args) => (bool)Call(self, method, args);
        public static unsafe int CallIntMethod(IntPtr self, IntPtr method) => Convert.ToInt32(Call(self, method, null));
        public static unsafe int CallIntMethod(IntPtr self, IntPtr method, JValue* args) => Convert.ToInt32(Call(self, method, args));
        public static unsafe IntPtr CallObjectMethod(IntPtr self, IntPtr method) => JavaSide.Ref(Call(self, method, null));
        public static unsafe IntPtr CallObjectMethod(IntPtr self, IntPtr method, JValue* args) => JavaSide.Ref(Call(self, method, args));

        /// <summary>A Java array holding a copy of the managed one.</summary>
        public static IntPtr NewArray<T>(T[] array)
        {
            if (array == null) return IntPtr.Zero;
            if (typeof(T).IsPrimitive || typeof(T) == typeof(string)) return JavaSide.Ref(array.Clone());
            return JavaSide.Ref(Array.ConvertAll(array, e => JavaSide.ToJava(e)));
        }

        /// <summary>A managed copy of a Java array, its elements as elementType.</summary>
        public static Array GetArray(IntPtr array, JniHandleOwnership transfer, Type elementType)
        {
            var java = (Array)JavaSide.Deref(array);
            if (java == null) return null;
            var result = Array.CreateInstance(elementType, java.Length);
            for (int i = 0; i < java.Length; i++) result.SetValue(JavaSide.ToManaged(java.GetValue(i), elementType), i);
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(array);
            return result;
        }

        /// <summary>Copies a Java array into a managed one.</summary>
        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            var java = (Array)JavaSide.Deref(src);
            for (int i = 0; i < dest.Length && i < java.Length; i++) dest[i] = (T)JavaSide.ToManaged(java.GetValue(i), typeof(T));
        }

        /// <summary>Copies a managed array into a Java one.</summary>
        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            var java = (Array)JavaSide.Deref(dest);
            for (int i = 0; i < src.Length && i < java.Length; i++) java.SetValue(JavaSide.ToJava(src[i]), i);
        }
    }
}
