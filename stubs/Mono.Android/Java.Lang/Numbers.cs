// Stand-in for java.lang's boxed numbers (no Java VM here): a managed value in a peer.
using System;
using System.Globalization;

namespace Java.Lang
{
    public sealed class Integer : Object, IConvertible
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;
        // As Xamarin's Integer, it converts (Convert.ToInt32 of a view's Tag).
        IConvertible Value => value;
        public TypeCode GetTypeCode() => TypeCode.Int32;
        public bool ToBoolean(IFormatProvider p) => Value.ToBoolean(p); public byte ToByte(IFormatProvider p) => Value.ToByte(p); public char ToChar(IFormatProvider p) => Value.ToChar(p);
        public DateTime ToDateTime(IFormatProvider p) => Value.ToDateTime(p); public decimal ToDecimal(IFormatProvider p) => Value.ToDecimal(p); public double ToDouble(IFormatProvider p) => Value.ToDouble(p);
        public short ToInt16(IFormatProvider p) => Value.ToInt16(p); public int ToInt32(IFormatProvider p) => value; public long ToInt64(IFormatProvider p) => value;
        public sbyte ToSByte(IFormatProvider p) => Value.ToSByte(p); public float ToSingle(IFormatProvider p) => value; public string ToString(IFormatProvider p) => Value.ToString(p);
        public object ToType(Type t, IFormatProvider p) => Value.ToType(t, p); public ushort ToUInt16(IFormatProvider p) => Value.ToUInt16(p);
        public uint ToUInt32(IFormatProvider p) => Value.ToUInt32(p); public ulong ToUInt64(IFormatProvider p) => Value.ToUInt64(p);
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

    /// <summary>
    /// Xamarin's Java.Lang.Double has DoubleValue, but this stub has none, so only ToString, Equals
    /// and GetHashCode read the value.
    /// </summary>
    public sealed class Double : Object
    {
        readonly double value;
        public Double(double value) { this.value = value; }
        /// <summary>
        /// Java prints 1.0 as "1.0" and large values in E notation, but the "R" format prints 1.0
        /// as "1".
        /// </summary>
        public override string ToString() => value.ToString("R", CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Double d && d.value.Equals(value);
        public override int GetHashCode() => value.GetHashCode();
    }
}
