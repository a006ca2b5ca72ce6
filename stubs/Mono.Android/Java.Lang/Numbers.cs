// Stand-in for java.lang's boxed numbers (no Java VM here): a managed value in a peer.
using System.Globalization;

namespace Java.Lang
{
    public sealed class Integer : Object, System.IConvertible
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;

        // As in Xamarin.Android, it converts as the int it holds (Convert.ToInt32(view.Tag)).
        System.IConvertible V => value;
        public System.TypeCode GetTypeCode() => System.TypeCode.Int32;
        bool System.IConvertible.ToBoolean(System.IFormatProvider p) => V.ToBoolean(p);
        byte System.IConvertible.ToByte(System.IFormatProvider p) => V.ToByte(p);
        char System.IConvertible.ToChar(System.IFormatProvider p) => V.ToChar(p);
        System.DateTime System.IConvertible.ToDateTime(System.IFormatProvider p) => V.ToDateTime(p);
        decimal System.IConvertible.ToDecimal(System.IFormatProvider p) => V.ToDecimal(p);
        double System.IConvertible.ToDouble(System.IFormatProvider p) => V.ToDouble(p);
        short System.IConvertible.ToInt16(System.IFormatProvider p) => V.ToInt16(p);
        int System.IConvertible.ToInt32(System.IFormatProvider p) => value;
        long System.IConvertible.ToInt64(System.IFormatProvider p) => value;
        sbyte System.IConvertible.ToSByte(System.IFormatProvider p) => V.ToSByte(p);
        float System.IConvertible.ToSingle(System.IFormatProvider p) => value;
        string System.IConvertible.ToString(System.IFormatProvider p) => V.ToString(p);
        object System.IConvertible.ToType(System.Type t, System.IFormatProvider p) => V.ToType(t, p);
        ushort System.IConvertible.ToUInt16(System.IFormatProvider p) => V.ToUInt16(p);
        uint System.IConvertible.ToUInt32(System.IFormatProvider p) => V.ToUInt32(p);
        ulong System.IConvertible.ToUInt64(System.IFormatProvider p) => V.ToUInt64(p);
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
