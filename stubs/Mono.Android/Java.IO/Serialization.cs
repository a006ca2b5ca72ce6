// Stand-in for Java serialization of a managed Java.IO.ISerializable (no Java VM here), as
// parcelling an intent extra does it: writeObject ([Export]) writes the object; the copy is a new
// peer made as Java makes one, through its (IntPtr, JniHandleOwnership) constructor, which
// readObject then fills. For the host's use (Bundle, Intent).
using System;
using System.IO;
using System.Reflection;
using Android.Host;
using Android.Runtime;
using Java.Interop;

namespace Java.IO
{
    internal static class Serialization
    {
        internal static ISerializable Copy(ISerializable value)
        {
            var bytes = new MemoryStream();
            Hook(value.GetType(), "writeObject")?.Invoke(value, new object[] { new ObjectOutputStream(bytes) });
            var copy = Activator.CreateInstance(value.GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { JavaSide.Add(null, null), JniHandleOwnership.DoNotTransfer }, null);
            bytes.Position = 0;
            Hook(value.GetType(), "readObject")?.Invoke(copy, new object[] { new ObjectInputStream(bytes) });
            return (ISerializable)copy;
        }

        static MethodInfo Hook(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetCustomAttribute<ExportAttribute>()?.Name == name) return m;
            return null;
        }
    }
}
