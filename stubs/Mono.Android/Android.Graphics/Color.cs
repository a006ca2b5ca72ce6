// Stand-in for Android.Graphics.Color (no Android here): an ARGB colour, as Xamarin.Android's struct.

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { argb = a << 24 | r << 16 | g << 8 | b; }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color((byte)red, (byte)green, (byte)blue, (byte)alpha);
        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);
        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;
        public static int GetBlueComponent(int color) => color & 0xFF;

        public static implicit operator int(Color c) => c.argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color DarkGoldenrod => new Color(unchecked((int)0xFFB8860B));
        public static Color DarkGray => new Color(unchecked((int)0xFFA9A9A9));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));
        public static Color DarkOrange => new Color(unchecked((int)0xFFFF8C00));
        public static Color Gray => new Color(unchecked((int)0xFF808080));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color ForestGreen => new Color(unchecked((int)0xFF228B22));
        public static Color LightBlue => new Color(unchecked((int)0xFFADD8E6));
        public static Color LightGreen => new Color(unchecked((int)0xFF90EE90));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public static Color Purple => new Color(unchecked((int)0xFF800080));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));

        public override string ToString() => "#" + argb.ToString("X8");
    }
}
