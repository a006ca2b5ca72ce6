// Stand-in for java.util.UUID (no Java VM here): a System.Guid.
using System;

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid value;
        UUID(Guid value) { this.value = value; }

        /// <summary>
        /// Unlike java.util.UUID.fromString, Guid.Parse also accepts braced or unhyphenated text,
        /// and it throws FormatException rather than IllegalArgumentException.
        /// </summary>
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => value.ToString();
        public override bool Equals(object obj) => obj is UUID u && u.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }
}
