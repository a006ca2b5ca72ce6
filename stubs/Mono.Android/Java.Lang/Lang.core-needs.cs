// Placeholder (ma-core needs it to compile; owner ma-interop): stands in for Java's java.lang exceptions, ICharSequence, Class, String, Integer and Long (no Java VM here).
namespace Java.Lang
{
    public class Throwable : System.Exception { public Throwable(string message) : base(message) { } }
    public class Exception : Throwable { public Exception(string message) : base(message) { } }
    public class RuntimeException : Exception { public RuntimeException(string message) : base(message) { } }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
    public interface ICharSequence : Android.Runtime.IJavaObject { }
    public sealed class Class : Object
    {
        internal System.Type Type { get; private set; }
        public static Class FromType(System.Type type) { return new Class { Type = type }; }
    }
    public partial class Object
    {
        public Class Class { get { return Class.FromType(GetType()); } }
        public static implicit operator Object(string value) { return value == null ? null : new String(value); }
    }
    public sealed class String : Object, ICharSequence { readonly string s; public String(string s) { this.s = s; } public override string ToString() { return s; } }
    public sealed class Integer : Object { readonly int v; public Integer(int v) { this.v = v; } public int IntValue() { return v; } public override string ToString() { return v.ToString(); } }
    public sealed class Long : Object { readonly long v; public Long(long v) { this.v = v; } public override string ToString() { return v.ToString(); } }
}
