// Stand-in for the Java VM (there is none here): the "Java side" that binding code reaches
// through JNI. Java objects, strings and arrays live in one table by handle. A stand-in implements
// a Java class by a JavaObject subclass marked [JavaClass("pkg/Name")], whose members marked
// [Java("name.(sig)ret")] answer calls by JNI name and signature ("<init>.(sig)V" for a
// constructor, "NAME.type" for a field; static members for static ones), and registers it with
// JavaSide.Register. A call on an object whose managed peer implements the member (an app class,
// an implementor) goes to the peer through its [Register] connector, as Java calls managed code.
// A member nobody implements throws Java.Lang.UnsupportedOperationException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;
using Java.Interop;

namespace Android.Host
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name, params string[] interfaces) { Name = name; Interfaces = interfaces; }
        public string Name { get; }
        public string[] Interfaces { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Constructor)]
    public sealed class JavaAttribute : Attribute
    {
        public JavaAttribute(string id) { Id = id; }
        public string Id { get; }
    }

    /// <summary>An object of the Java side; the handle is its identity.</summary>
    [JavaClass("java/lang/Object")]
    public class JavaObject
    {
        public IntPtr Handle { get; internal set; }
        /// <summary>The Java class it was made as (one implementation may serve several).</summary>
        public string ClassName { get; internal set; }

        /// <summary>Answers a member no [Java] member names; false when it has none.</summary>
        protected internal virtual bool Answer(string member, object[] args, out object result)
        {
            result = null;
            return false;
        }
    }

    public static class JavaSide
    {
        sealed class Entry { public object Java; public Java.Lang.Object Peer; }
        sealed class ClassObject { public string Name; }

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, Entry> table = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
        static readonly Dictionary<string, IntPtr> classObjects = new Dictionary<string, IntPtr>();
        static readonly List<string> methodIds = new List<string>();
        static readonly Dictionary<(Type, string, bool), MemberInfo> members = new Dictionary<(Type, string, bool), MemberInfo>();
        static readonly Dictionary<(Type, string), Delegate> connectors = new Dictionary<(Type, string), Delegate>();
        static Dictionary<string, Type> bindings;
        static int bindingsFrom;
        static long last;

        static JavaSide() { Register(typeof(JavaSide).Assembly); }

        /// <summary>Registers every [JavaClass] implementation in the assembly.</summary>
        public static void Register(Assembly assembly)
        {
            foreach (var t in assembly.GetTypes())
                foreach (var a in t.GetCustomAttributes<JavaClassAttribute>(false))
                    lock (gate) classes[a.Name] = t;
        }

        /// <summary>Calls a method on a Java object as Java code does: a managed override first.</summary>
        public static object Call(object target, string name, string signature, params object[] args)
            => CallVirtual(Ref(target), name + "." + signature, args);

        // ---- handles

        internal static IntPtr Add(object java, Java.Lang.Object peer)
        {
            lock (gate)
            {
                // Handles are counters from 1, and a JavaObject keeps one handle for life, so Ref
                // gives the same one again; in JNI each new local reference to an object may be a
                // different handle, compared with IsSameObject.
                var h = new IntPtr(++last);
                table[h] = new Entry { Java = java, Peer = peer };
                if (java is JavaObject o) o.Handle = h;
                return h;
            }
        }

        internal static void Bind(IntPtr handle, Java.Lang.Object peer)
        {
            lock (gate)
                if (table.TryGetValue(handle, out var e)) e.Peer = peer;
                else table[handle] = new Entry { Peer = peer };
        }

        /// <summary>Frees a local reference to a string, array or collection; objects stay.</summary>
        internal static void Delete(IntPtr handle)
        {
            lock (gate)
                if (table.TryGetValue(handle, out var e) && e.Peer == null && !(e.Java is JavaObject) && !(e.Java is ClassObject))
                    table.Remove(handle);
        }

        /// <summary>The Java-side value behind a handle: a JavaObject, string, array, or a managed-only peer.</summary>
        public static object Deref(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate)
            {
                if (!table.TryGetValue(handle, out var e))
                    throw new Java.Lang.IllegalArgumentException("No Java object has handle " + handle);
                return e.Java ?? e.Peer;
            }
        }

        /// <summary>A handle for a Java-side value: objects keep theirs, strings and arrays get a new local one.</summary>
        public static IntPtr Ref(object value)
        {
            switch (value)
            {
                case null: return IntPtr.Zero;
                case JavaObject o: return o.Handle != IntPtr.Zero ? o.Handle : Add(o, null);
                case Java.Lang.Object p: return p.Handle;
                default: return Add(value, null);
            }
        }

        internal static Java.Lang.Object PeerOf(IntPtr handle)
        {
            lock (gate) return table.TryGetValue(handle, out var e) ? e.Peer : null;
        }

        /// <summary>The Java-side view of a managed value (peers of Java objects become those objects).</summary>
        internal static object ToJava(object managed) => managed is Java.Lang.Object p ? Deref(p.Handle) : managed;

        /// <summary>The managed view of a Java-side value, as a wrapper of the given type where needed.</summary>
        internal static object ToManaged(object java, Type type)
        {
            if (java == null || (type.IsInstanceOfType(java) && !(java is JavaObject))) return java;
            if (type.IsPrimitive) return Convert.ChangeType(java, type);
            return Java.Lang.Object.GetObject(Ref(java), JniHandleOwnership.DoNotTransfer, type);
        }

        // ---- classes

        internal static IntPtr ClassRef(string name)
        {
            lock (gate)
            {
                if (!classObjects.TryGetValue(name, out var h))
                    classObjects[name] = h = Add(new ClassObject { Name = name }, null);
                return h;
            }
        }

        internal static Type Implementation(string className)
        {
            lock (gate) return classes.TryGetValue(className, out var t) ? t : null;
        }

        internal static string ClassNameOf(IntPtr handle)
        {
            switch (Deref(handle))
            {
                case null: return null;
                case string _: return "java/lang/String";
                case ClassObject c: return c.Name;
                case JavaObject o: return o.ClassName ?? o.GetType().GetCustomAttributes<JavaClassAttribute>(true).First().Name;
                case Java.Lang.Object p: return PeerNames(p.GetType()).FirstOrDefault() ?? p.GetType().FullName.Replace('.', '/');
                // An array or other plain value is named by its .NET full name with dots as
                // slashes, so an int array gives "System/Int32[]" where Java names its class "[I".
                case var v: return v.GetType().FullName.Replace('.', '/');
            }
        }

        internal static string ClassNameOfClass(IntPtr classHandle) => (Deref(classHandle) as ClassObject)?.Name;

        static IEnumerable<string> PeerNames(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r) yield return r.Name;
        }

        internal static bool IsInstanceOf(IntPtr handle, string className)
        {
            if (className == "java/lang/Object") return true;
            switch (Deref(handle))
            {
                // A string matches only String and CharSequence here, though java.lang.String also
                // implements Comparable and Serializable.
                case string _: return className == "java/lang/String" || className == "java/lang/CharSequence";
                case JavaObject o:
                    if (o.ClassName == className) return true;
                    return o.GetType().GetCustomAttributes<JavaClassAttribute>(true).Any(a => a.Name == className || a.Interfaces.Contains(className));
                case Java.Lang.Object p:
                    return PeerNames(p.GetType()).Concat(p.GetType().GetInterfaces().Select(i => i.GetCustomAttribute<RegisterAttribute>()?.Name)).Contains(className);
                // Arrays and other plain values match only java/lang/Object, which the first line
                // handles; in Java an array is also Cloneable and Serializable.
                default: return false;
            }
        }

        /// <summary>The binding type registered for a Java class name, among the loaded assemblies.</summary>
        internal static Type BindingType(string className)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies();
            lock (gate)
            {
                if (bindings == null || bindingsFrom != loaded.Length)
                {
                    bindings = new Dictionary<string, Type>();
                    bindingsFrom = loaded.Length;
                    foreach (var a in loaded.Where(a => a == typeof(JavaSide).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android")))
                        foreach (var t in a.GetTypes())
                            if (t.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r && r.DoNotGenerateAcw && !t.IsInterface)
                                bindings[r.Name] = t;
                }
                return bindings.TryGetValue(className, out var found) ? found : null;
            }
        }

        internal static IEnumerable<string> JavaClassesOf(IntPtr handle)
        {
            if (!(Deref(handle) is JavaObject o)) yield break;
            if (o.ClassName != null) yield return o.ClassName;
            foreach (var a in o.GetType().GetCustomAttributes<JavaClassAttribute>(true)) yield return a.Name;
        }

        // ---- objects and calls

        /// <summary>Allocates a Java object of the class (a managed-only peer when the class is
        /// generated for a managed type, as implementors are).</summary>
        internal static IntPtr New(string className, bool generated = false)
        {
            var impl = Implementation(className);
            if (impl != null) return Add(Create(impl, className), null);
            if (generated) return Add(null, null);
            throw Unsupported(className, "<init>");
        }

        /// <summary>A new object of a Java class, made on the Java side (by a stand-in).</summary>
        public static JavaObject Create(string className) => Create(Implementation(className) ?? throw Unsupported(className, "<init>"), className);

        static JavaObject Create(Type impl, string className)
        {
            var o = (JavaObject)Activator.CreateInstance(impl, true);
            o.ClassName = className;
            return o;
        }

        internal static void Init(IntPtr handle, string signature, object[] args)
        {
            if (!(Deref(handle) is JavaObject o)) return;
            if (signature != "()V" || Find(o.GetType(), "<init>.()V", false) != null) CallImplementation(handle, "<init>." + signature, args);
        }

        /// <summary>A call to the Java class's own implementation (what binding code makes).</summary>
        internal static object CallJava(IntPtr self, string className, string member, object[] args)
        {
            if (self == IntPtr.Zero)
            {
                var impl = Implementation(className);
                var sm = impl == null ? null : Find(impl, member, true);
                if (sm == null) throw Unsupported(className, member);
                return Invoke(sm, null, args);
            }
            return CallImplementation(self, member, args);
        }

        static object CallImplementation(IntPtr self, string member, object[] args)
        {
            var o = Deref(self) as JavaObject;
            var m = o == null ? null : Find(o.GetType(), member, false);
            if (m != null) return Invoke(m, o, args);
            if (o != null && o.Answer(member, args, out var result)) return result;
            throw Unsupported(ClassNameOf(self), member);
        }

        internal static object CallVirtual(IntPtr self, string member, object[] args)
        {
            int dot = member.IndexOf('.');
            var peer = PeerOf(self);
            var d = peer == null ? null : Connector(peer.GetType(), member.Substring(0, dot), member.Substring(dot + 1));
            return d != null ? CallManaged(d, self, member.Substring(dot + 1), args) : CallImplementation(self, member, args);
        }

        internal static Java.Lang.UnsupportedOperationException Unsupported(string className, string member)
            => new Java.Lang.UnsupportedOperationException(className + "." + member + " is not implemented on the Java side of this host");

        static MemberInfo Find(Type impl, string id, bool isStatic)
        {
            var key = (impl, id, isStatic);
            lock (gate) if (members.TryGetValue(key, out var found)) return found;
            var flags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            MemberInfo m = null;
            for (var t = impl; m == null && t != null; t = t.BaseType)
                m = t.GetMembers(flags).FirstOrDefault(x => x.GetCustomAttribute<JavaAttribute>()?.Id == id);
            lock (gate) members[key] = m;
            return m;
        }

        static object Fit(object value, Type type)
            => value == null || type.IsInstanceOfType(value) || !type.IsPrimitive ? value : Convert.ChangeType(value, type);

        static object Invoke(MemberInfo m, object target, object[] args)
        {
            try
            {
                switch (m)
                {
                    case MethodInfo mi:
                        var ps = mi.GetParameters();
                        return mi.Invoke(target, args.Select((a, i) => Fit(a, ps[i].ParameterType)).ToArray());
                    case FieldInfo fi:
                        if (args.Length == 0) return fi.GetValue(target);
                        fi.SetValue(target, Fit(args[0], fi.FieldType));
                        return null;
                    case PropertyInfo pi:
                        if (args.Length == 0) return pi.GetValue(target);
                        pi.SetValue(target, Fit(args[0], pi.PropertyType));
                        return null;
                }
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            throw new InvalidOperationException(m.Name);
        }

        /// <summary>The connector delegate of a Java method that a managed (non-binding) type implements.</summary>
        static Delegate Connector(Type type, string name, string signature)
        {
            var key = (type, name + "." + signature);
            lock (gate) if (connectors.TryGetValue(key, out var cached)) return cached;
            RegisterAttribute reg = null;
            Type owner = null;
            for (var t = type; reg == null && IsManaged(t); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var b = m.GetBaseDefinition();
                    var r = b.GetCustomAttribute<RegisterAttribute>();
                    if (b != m && r != null && r.Name == name && r.Signature == signature) { reg = r; owner = b.DeclaringType; break; }
                }
            foreach (var i in reg == null ? type.GetInterfaces() : Type.EmptyTypes)
            {
                var map = type.GetInterfaceMap(i);
                for (int k = 0; reg == null && k < map.InterfaceMethods.Length; k++)
                {
                    var r = map.InterfaceMethods[k].GetCustomAttribute<RegisterAttribute>();
                    if (r != null && r.Name == name && r.Signature == signature && IsManaged(map.TargetMethods[k].DeclaringType)) { reg = r; owner = i; }
                }
            }
            Delegate d = null;
            if (reg != null)
            {
                var c = reg.Connector;
                int colon = c.IndexOf(':');
                var host = colon < 0 ? owner : Type.GetType(c.Substring(colon + 1).Trim(), true);
                var get = host.GetMethod(colon < 0 ? c : c.Substring(0, colon), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                d = (Delegate)get.Invoke(null, null);
            }
            lock (gate) connectors[key] = d;
            return d;
        }

        /// <summary>A managed type of its own (Java gets a generated class for it), not a binding or the host's.</summary>
        static bool IsManaged(Type t)
            => t != null && t.Assembly != typeof(JavaSide).Assembly && !(t.GetCustomAttribute<RegisterAttribute>(false)?.DoNotGenerateAcw ?? false);

        static object CallManaged(Delegate d, IntPtr self, string signature, object[] args)
        {
            var ps = d.Method.GetParameters();
            var types = Parameters(signature);
            var call = new object[ps.Length];
            var locals = new List<IntPtr>();
            call[0] = IntPtr.Zero;
            call[1] = self;
            for (int i = 0; i < types.Count; i++)
                if (types[i][0] == 'L' || types[i][0] == '[') { var r = Ref(args[i]); locals.Add(r); call[i + 2] = r; }
                else call[i + 2] = Fit(args[i], ps[i + 2].ParameterType);
            object ret = null;
            try { ret = d.DynamicInvoke(call); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            finally { locals.ForEach(Delete); }
            var rt = signature.Substring(signature.IndexOf(')') + 1);
            if (rt[0] != 'L' && rt[0] != '[') return ret;
            var v = Deref((IntPtr)ret);
            Delete((IntPtr)ret);
            return v;
        }

        // ---- signatures and arguments

        internal static List<string> Parameters(string signature)
        {
            var list = new List<string>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                int start = i;
                while (signature[i] == '[') i++;
                i = signature[i] == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
                list.Add(signature.Substring(start, i - start));
            }
            return list;
        }

        /// <summary>The Java-side values of JNI arguments, by the types of the member's signature.</summary>
        internal static unsafe object[] Args(string member, JniArgumentValue* p)
        {
            var types = Parameters(member.Substring(member.IndexOf('(')));
            var args = new object[types.Count];
            for (int i = 0; i < args.Length; i++)
                args[i] = types[i][0] switch
                {
                    'Z' => p[i].z, 'B' => p[i].b, 'C' => p[i].c, 'S' => p[i].s, 'I' => p[i].i,
                    'J' => p[i].j, 'F' => p[i].f, 'D' => p[i].d, _ => Deref(p[i].l),
                };
            return args;
        }

        internal static int MethodId(string member)
        {
            lock (gate) { methodIds.Add(member); return methodIds.Count; }
        }

        internal static string MethodOf(IntPtr id)
        {
            lock (gate) return methodIds[(int)id - 1];
        }
    }
}
