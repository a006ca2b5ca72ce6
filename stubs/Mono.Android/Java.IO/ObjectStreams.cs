// Stand-in for java.io.ObjectOutputStream/ObjectInputStream (no Java VM here): the primitive
// writes and reads a serializable's writeObject/readObject make, in Java's DataOutput encoding
// (big-endian, UTF strings with a two-byte length), over a stream.
using System.IO;
using System.Text;

namespace Java.IO
{
    public class ObjectOutputStream : Java.Lang.Object
    {
        readonly Stream stream;
        public ObjectOutputStream(Stream stream) { this.stream = stream; }

        public void WriteBoolean(bool value) => stream.WriteByte(value ? (byte)1 : (byte)0);

        public void WriteUTF(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            if (bytes.Length > 65535) throw new IOException("encoded string too long: " + bytes.Length + " bytes");
            stream.WriteByte((byte)(bytes.Length >> 8));
            stream.WriteByte((byte)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public class ObjectInputStream : Java.Lang.Object
    {
        readonly Stream stream;
        public ObjectInputStream(Stream stream) { this.stream = stream; }

        int Next()
        {
            int b = stream.ReadByte();
            if (b < 0) throw new IOException("end of stream");
            return b;
        }

        public bool ReadBoolean() => Next() != 0;

        public string ReadUTF()
        {
            var bytes = new byte[(Next() << 8) | Next()];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)Next();
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
