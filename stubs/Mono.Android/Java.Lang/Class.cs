// Stand-in for java.lang.Class (no Java VM here): the class of a managed peer.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }

        /// <summary>The managed type the class stands for (for the host's own use, e.g. intents).</summary>
        internal Type Type { get; }
        public string Name => Type.FullName;

        public static Class FromType(Type type) => new Class(type);
        public override bool Equals(object obj) => obj is Class c && c.Type == Type;
        public override int GetHashCode() => Type.GetHashCode();
        public override string ToString() => "class " + Name;
    }
}
