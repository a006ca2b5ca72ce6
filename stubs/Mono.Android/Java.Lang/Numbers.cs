// Stand-in for java.lang's boxed numbers (no Java VM here): a managed value in a peer.
using System.Globalization;

namespace Java.Lang
{
    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Long : Object
    {
        readonly long value;
        public Long(long value) { this.value = value; }
        public long LongValue() => value;
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Long l && l.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Double : Object
    {
        readonly double value;
        public Double(double value) { this.value = value; }
        public double DoubleValue() => value;
        public override string ToString() => value.ToString("R", CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Double d && d.value.Equals(value);
        public override int GetHashCode() => value.GetHashCode();
    }
}
