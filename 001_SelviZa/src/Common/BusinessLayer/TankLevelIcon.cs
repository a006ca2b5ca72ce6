using Android.App;
using Android.Graphics;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Draws a tank gauge: the tank in the empty colour, filled from the left to the level, in
    /// red at or below the critical level, orange at or below the low level, else green, with an
    /// outline in the second colour when one is given and the level as text when asked.
    /// </summary>
    public static class TankLevelIcon
    {
        public static Bitmap GetTankLevelIcon(int level, int lowLevel, int criticalLevel, Rect bounds, int emptyColorId, int outlineColorId, bool addText)
        {
            var bitmap = Bitmap.CreateBitmap(bounds.Width(), bounds.Height(), Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            var paint = new Paint();
            var resources = Application.Context.Resources;
            paint.Color = resources.GetColor(emptyColorId);
            canvas.DrawRect(0, 0, bounds.Width(), bounds.Height(), paint);
            paint.Color = level <= criticalLevel ? Color.Red : level <= lowLevel ? Color.Orange : Color.Green;
            canvas.DrawRect(0, 0, bounds.Width() * System.Math.Max(0, System.Math.Min(level, 100)) / 100f, bounds.Height(), paint);
            if (outlineColorId != 0)
            {
                paint.Color = resources.GetColor(outlineColorId);
                paint.SetStyle(Paint.Style.Stroke);
                canvas.DrawRect(0, 0, bounds.Width() - 1, bounds.Height() - 1, paint);
                paint.SetStyle(Paint.Style.Fill);
            }
            if (addText)
            {
                paint.Color = Color.Black;
                paint.TextSize = bounds.Height() / 2f;
                canvas.DrawText(level + "%", bounds.Width() / 3f, bounds.Height() * 2 / 3f, paint);
            }
            return bitmap;
        }
    }
}
