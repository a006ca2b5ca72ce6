// Stand-in for Android's ExifInterface (no Android here): reads the orientation tag of a JPEG's EXIF.
using System;
using System.IO;
using System.Text;

namespace Android.Media
{
    public partial class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        readonly int? orientation;

        public ExifInterface(string filename)
        {
            byte[] b = File.ReadAllBytes(filename);
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8)
                return;
            // The segments up to the image data (SOS): the APP1 one holding "Exif" and a TIFF header.
            for (int i = 2; i + 4 <= b.Length && b[i] == 0xFF && b[i + 1] != 0xDA; i += 2 + (b[i + 2] << 8 | b[i + 3]))
            {
                if (b[i + 1] != 0xE1 || i + 18 > b.Length || Encoding.ASCII.GetString(b, i + 4, 4) != "Exif")
                    continue;
                int tiff = i + 10;
                bool intel = b[tiff] == 'I';
                Func<int, int> u16 = p => intel ? b[p] | b[p + 1] << 8 : b[p] << 8 | b[p + 1];
                int ifd = tiff + (intel ? u16(tiff + 4) | u16(tiff + 6) << 16 : u16(tiff + 4) << 16 | u16(tiff + 6));
                for (int e = ifd + 2, n = 0; ifd + 2 <= b.Length && n < u16(ifd) && e + 12 <= b.Length; n++, e += 12)
                    if (u16(e) == 0x0112)
                        orientation = u16(e + 8);
                return;
            }
        }

        /// <summary>
        /// Any tag other than the orientation gives defaultValue here, and so does any file that is
        /// not a JPEG, whereas Android reads many tags and also formats such as DNG.
        /// </summary>
        public int GetAttributeInt(string tag, int defaultValue)
        {
            return tag == TagOrientation && orientation.HasValue ? orientation.Value : defaultValue;
        }
    }

    public enum Orientation
    {
        Undefined = 0,
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,
        Transpose = 5,
        Rotate90 = 6,
        Transverse = 7,
        Rotate270 = 8,
    }
}
