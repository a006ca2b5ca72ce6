// Stand-in for Android.Graphics.Bitmap and BitmapFactory (no Android here): pixels in memory. PNG is encoded and decoded
// for real; other formats (camera JPEGs) are held as their bytes, with the size read from their header, and written back as they came.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
        int[] pixels;
        byte[] encoded;   // bytes of a format not decoded here

        Bitmap(int width, int height, int[] pixels, byte[] encoded)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("width and height must be > 0");
            Width = width; Height = height;
            this.pixels = pixels; this.encoded = encoded;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public bool IsRecycled { get; private set; }
        int[] Pixels => pixels ??= new int[Width * Height];

        public int GetPixel(int x, int y) => Pixels[y * Width + x];
        internal void SetPixel(int x, int y, int color) { Pixels[y * Width + x] = color; encoded = null; }
        public void Recycle() { IsRecycled = true; }
        public void EraseColor(int color) { System.Array.Fill(Pixels, color); encoded = null; }

        public Bitmap Copy(Config config, bool isMutable) => new Bitmap(Width, Height, (int[])pixels?.Clone(), encoded);

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, null, null);
        public static Bitmap CreateBitmap(Bitmap src) => src.Copy(Config.Argb8888, false);

        // The part of the source, turned by the matrix's rotation (a multiple of 90 degrees).
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            int turns = ((int)Math.Round((m?.Rotation ?? 0) / 90) % 4 + 4) % 4;
            int w = turns % 2 == 0 ? width : height, h = turns % 2 == 0 ? height : width;
            if (source.encoded != null) return new Bitmap(w, h, null, source.encoded);
            var p = new int[w * h];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                {
                    var (tx, ty) = turns switch { 1 => (height - 1 - j, i), 2 => (width - 1 - i, height - 1 - j), 3 => (j, width - 1 - i), _ => (i, j) };
                    p[ty * w + tx] = source.GetPixel(x + i, y + j);
                }
            return new Bitmap(w, h, p, null);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (src.encoded != null) return new Bitmap(dstWidth, dstHeight, null, src.encoded);
            var p = new int[dstWidth * dstHeight];
            for (int y = 0; y < dstHeight; y++)
                for (int x = 0; x < dstWidth; x++)
                    p[y * dstWidth + x] = src.GetPixel(x * src.Width / dstWidth, y * src.Height / dstHeight);
            return new Bitmap(dstWidth, dstHeight, p, null);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (encoded != null) { stream.Write(encoded, 0, encoded.Length); return true; }
            using var raw = new MemoryStream();
            for (int y = 0; y < Height; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < Width; x++) { int c = GetPixel(x, y); raw.Write(new[] { (byte)(c >> 16), (byte)(c >> 8), (byte)c, (byte)(c >> 24) }); }
            }
            using var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            stream.Write(Png.Signature);
            Png.Chunk(stream, "IHDR", Png.BigEndian(Width).Concat(Png.BigEndian(Height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Png.Chunk(stream, "IDAT", z.ToArray());
            Png.Chunk(stream, "IEND", new byte[0]);
            return true;
        }

        internal static Bitmap Decode(byte[] data)
        {
            if (data.Length > 8 && data.Take(8).SequenceEqual(Png.Signature)) return Png.Decode(data, (w, h, p) => new Bitmap(w, h, p, null));
            // JPEG: the size is in the first start-of-frame segment.
            for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + (data[i + 2] << 8 | data[i + 3]))
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
                    return new Bitmap(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6], null, data);
            return null;
        }

        public enum CompressFormat { Jpeg = 0, Png = 1, Webp = 2 }

        public enum Config { Alpha8 = 1, Rgb565 = 3, Argb4444 = 4, Argb8888 = 5 }
    }

    public static partial class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Bitmap.Decode(data.Skip(offset).Take(length).ToArray());

        public static Bitmap DecodeStream(Stream stream)
        {
            using var m = new MemoryStream();
            stream.CopyTo(m);
            return Bitmap.Decode(m.ToArray());
        }

        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Bitmap.Decode(File.ReadAllBytes(pathName)) : null;
        public static Bitmap DecodeFile(string pathName, Options opts) => DecodeFile(pathName);

        public partial class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public Bitmap.Config InPreferredConfig { get; set; }
        }
    }

    // PNG (8-bit greyscale, RGB, grey+alpha or RGBA, not interlaced), enough for the images this app writes and reads.
    static class Png
    {
        public static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        public static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)Crc(body)));
        }

        static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }

        public static Bitmap Decode(byte[] d, Func<int, int, int[], Bitmap> make)
        {
            int width = 0, height = 0, type = 0;
            var idat = new MemoryStream();
            for (int i = 8; i + 8 <= d.Length;)
            {
                int len = d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
                var name = System.Text.Encoding.ASCII.GetString(d, i + 4, 4);
                if (name == "IHDR")
                {
                    width = d[i + 8] << 24 | d[i + 9] << 16 | d[i + 10] << 8 | d[i + 11];
                    height = d[i + 12] << 24 | d[i + 13] << 16 | d[i + 14] << 8 | d[i + 15];
                    if (d[i + 16] != 8 || d[i + 20] != 0) return null;
                    type = d[i + 17];
                }
                else if (name == "IDAT") idat.Write(d, i + 8, len);
                i += 12 + len;
            }
            int bpp = type switch { 0 => 1, 2 => 3, 4 => 2, 6 => 4, _ => 0 };
            if (bpp == 0 || width == 0) return null;
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            var r = raw.ToArray();
            int stride = width * bpp;
            var prev = new byte[stride];
            var pixels = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                int f = r[y * (stride + 1)];
                var line = new byte[stride];
                Array.Copy(r, y * (stride + 1) + 1, line, 0, stride);
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= bpp ? line[x - bpp] : 0, b = prev[x], c = x >= bpp ? prev[x - bpp] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    line[x] += (byte)(f switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c, _ => 0 });
                }
                for (int x = 0; x < width; x++)
                {
                    int o = x * bpp;
                    byte R = line[o], G = bpp >= 3 ? line[o + 1] : R, B = bpp >= 3 ? line[o + 2] : R;
                    byte A = bpp == 4 ? line[o + 3] : bpp == 2 ? line[o + 1] : (byte)255;
                    pixels[y * width + x] = A << 24 | R << 16 | G << 8 | B;
                }
                prev = line;
            }
            return make(width, height, pixels);
        }
    }
}
