// Stand-in for Java.Interop's JniPeerMembers (no Java VM here): each access, keyed by
// "name.signature", goes to the Java side (Android.Host/JavaSide.cs).
using System;
using Android.Host;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        /// <summary>
        /// Java.Interop's version resolves the class through JNI and caches method and field IDs,
        /// but this stub keeps only the type name, and every member is looked up by its string key
        /// on the Java side at each call.
        /// </summary>
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniPeerType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(jniPeerTypeName);
            InstanceFields = new JniInstanceFields(this);
            StaticFields = new JniStaticFields(jniPeerTypeName);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniPeerType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        /// <summary>
        /// Java.Interop returns JNI's raw value, but here the Java side's result goes through
        /// Convert.ChangeType, so a null result throws InvalidCastException for these value types.
        /// </summary>
        static T As<T>(object value) => (T)Convert.ChangeType(value, typeof(T));

        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

            /// <summary>Allocates the Java object; FinishCreateInstance runs its constructor.</summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new JniObjectReference(JavaSide.New(members.JniPeerTypeName));

            /// <summary>
            /// Java.Interop runs the constructor through a JNI call, but here the signature and the
            /// unpacked arguments go to JavaSide.Init on the handle that self's PeerReference
            /// gives.
            /// </summary>
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
                => JavaSide.Init(self.PeerReference.Handle, constructorSignature, JavaSide.Args(constructorSignature, parameters));

            // Virtual, abstract and non-virtual calls all reach the Java side's own implementation:
            // a managed override has already run by the time binding code calls these.
            object Call(string member, IJavaPeerable self, JniArgumentValue* p)
                => JavaSide.CallJava(self.PeerReference.Handle, members.JniPeerTypeName, member, JavaSide.Args(member, p));

            public void InvokeVirtualVoidMethod(string member, IJavaPeerable self, JniArgumentValue* p) => Call(member, self, p);
            public JniObjectReference InvokeVirtualObjectMethod(string member, IJavaPeerable self, JniArgumentValue* p) => new JniObjectReference(JavaSide.Ref(Call(member, self, p)));
            public bool InvokeVirtualBooleanMethod(string member, IJavaPeerable self, JniArgumentValue* p) => As<bool>(Call(member, self, p));
            public sbyte InvokeVirtualSByteMethod(string member, IJavaPeerable self, JniArgumentValue* p) => As<sbyte>(Call(member, self, p));
            public short InvokeVirtualInt16Method(string member, IJavaPeerable self, JniArgumentValue* p) => As<short>(Call(member, self, p));
            public int InvokeVirtualInt32Method(string member, IJavaPeerable self, JniArgumentValue* p) => As<int>(Call(member, self, p));
            public void InvokeAbstractVoidMethod(string member, IJavaPeerable self, JniArgumentValue* p) => Call(member, self, p);
            public JniObjectReference InvokeAbstractObjectMethod(string member, IJavaPeerable self, JniArgumentValue* p) => new JniObjectReference(JavaSide.Ref(Call(member, self, p)));
            public bool InvokeAbstractBooleanMethod(string member, IJavaPeerable self, JniArgumentValue* p) => As<bool>(Call(member, self, p));
            public int InvokeAbstractInt32Method(string member, IJavaPeerable self, JniArgumentValue* p) => As<int>(Call(member, self, p));
            public void InvokeNonvirtualVoidMethod(string member, IJavaPeerable self, JniArgumentValue* p) => Call(member, self, p);
            public JniObjectReference InvokeNonvirtualObjectMethod(string member, IJavaPeerable self, JniArgumentValue* p) => new JniObjectReference(JavaSide.Ref(Call(member, self, p)));
            public bool InvokeNonvirtualBooleanMethod(string member, IJavaPeerable self, JniArgumentValue* p) => As<bool>(Call(member, self, p));
            public int InvokeNonvirtualInt32Method(string member, IJavaPeerable self, JniArgumentValue* p) => As<int>(Call(member, self, p));
        }

        public sealed unsafe class JniStaticMethods
        {
            readonly string type;
            internal JniStaticMethods(string type) { this.type = type; }

            /// <summary>
            /// Static calls pass a zero handle, so the Java side gets only the type name and the
            /// member key.
            /// </summary>
            object Call(string member, JniArgumentValue* p) => JavaSide.CallJava(IntPtr.Zero, type, member, JavaSide.Args(member, p));

            public void InvokeVoidMethod(string member, JniArgumentValue* p) => Call(member, p);
            public JniObjectReference InvokeObjectMethod(string member, JniArgumentValue* p) => new JniObjectReference(JavaSide.Ref(Call(member, p)));
            public bool InvokeBooleanMethod(string member, JniArgumentValue* p) => As<bool>(Call(member, p));
            public int InvokeInt32Method(string member, JniArgumentValue* p) => As<int>(Call(member, p));
        }

        /// <summary>Fields are keyed "name.type"; a get is a call with no argument, a set one with the value.</summary>
        public sealed class JniInstanceFields
        {
            readonly JniPeerMembers members;
            internal JniInstanceFields(JniPeerMembers members) { this.members = members; }

            object Get(string field, IJavaPeerable self) => JavaSide.CallJava(self.PeerReference.Handle, members.JniPeerTypeName, field, new object[0]);
            void Set(string field, IJavaPeerable self, object value) => JavaSide.CallJava(self.PeerReference.Handle, members.JniPeerTypeName, field, new[] { value });

            public bool GetBooleanValue(string field, IJavaPeerable self) => As<bool>(Get(field, self));
            public int GetInt32Value(string field, IJavaPeerable self) => As<int>(Get(field, self));
            public sbyte GetSByteValue(string field, IJavaPeerable self) => As<sbyte>(Get(field, self));
            public JniObjectReference GetObjectValue(string field, IJavaPeerable self) => new JniObjectReference(JavaSide.Ref(Get(field, self)));
            public void SetValue(string field, IJavaPeerable self, bool value) => Set(field, self, value);
            public void SetValue(string field, IJavaPeerable self, int value) => Set(field, self, value);
            public void SetValue(string field, IJavaPeerable self, sbyte value) => Set(field, self, value);
            public void SetValue(string field, IJavaPeerable self, JniObjectReference value) => Set(field, self, JavaSide.Deref(value.Handle));
        }

        public sealed class JniStaticFields
        {
            readonly string type;
            internal JniStaticFields(string type) { this.type = type; }

            object Get(string field) => JavaSide.CallJava(IntPtr.Zero, type, field, new object[0]);
            void Set(string field, object value) => JavaSide.CallJava(IntPtr.Zero, type, field, new[] { value });

            public JniObjectReference GetObjectValue(string field) => new JniObjectReference(JavaSide.Ref(Get(field)));
            public sbyte GetSByteValue(string field) => As<sbyte>(Get(field));
            public int GetInt32Value(string field) => As<int>(Get(field));
            public void SetValue(string field, JniObjectReference value) => Set(field, JavaSide.Deref(value.Handle));
            public void SetValue(string field, sbyte value) => Set(field, value);
            public void SetValue(string field, int value) => Set(field, value);
            public void SetValue(string field, bool value) => Set(field, value);
        }
    }

    public sealed class JniPeerType
    {
        internal JniPeerType(string name) { Name = name; }
        public string Name { get; }
        /// <summary>The class object on the Java side.</summary>
        public JniObjectReference PeerReference => new JniObjectReference(JavaSide.ClassRef(Name));
    }
}
