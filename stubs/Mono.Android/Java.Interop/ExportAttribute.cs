// Stand-in for Java.Interop.ExportAttribute (no Java VM here): names the Java method a managed
// method stands for (Java serialization's readObject/writeObject).
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
        public Type[] Throws { get; set; }
    }
}
