using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace SelviZa.SignatureCapture
{
    /// <summary>
    /// A pad the customer signs on with a finger. The strokes are drawn into CanvasBitmap, which
    /// is as large as the view; the signature line is only shown, never drawn into the bitmap.
    /// </summary>
    public class SignatureCaptureView : View
    {
        private Bitmap canvasBitmap;
        private Canvas canvas;
        private Paint paint = new Paint { Color = Color.Black, StrokeWidth = 3f, AntiAlias = true };
        private float lastX, lastY;

        public SignatureCaptureView(Context context) : base(context) { }

        public SignatureCaptureView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public float StrokeWidth
        {
            get { return paint.StrokeWidth; }
            set { paint.StrokeWidth = value; }
        }

        public bool DrawSignatureLine { get; set; }

        /// <summary>
        /// Null until the view has a size.
        /// </summary>
        public Bitmap CanvasBitmap
        {
            get
            {
                if (canvasBitmap == null && Width > 0 && Height > 0)
                {
                    canvasBitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
                    canvas = new Canvas(canvasBitmap);
                }
                return canvasBitmap;
            }
        }

        public void ClearCanvas()
        {
            CanvasBitmap?.EraseColor(Color.Transparent);
            Invalidate();
        }

        /// <summary>
        /// Shows a signature taken before, stretched to the view.
        /// </summary>
        public void LoadBitmap(Bitmap bitmap)
        {
            ClearCanvas();
            if (bitmap != null && CanvasBitmap != null)
                canvas.DrawBitmap(bitmap, null, new Rect(0, 0, canvasBitmap.Width, canvasBitmap.Height), null);
            Invalidate();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Move && CanvasBitmap != null)
                canvas.DrawLine(lastX, lastY, e.GetX(), e.GetY(), paint);
            lastX = e.GetX();
            lastY = e.GetY();
            Invalidate();
            return true;
        }

        protected override void OnDraw(Canvas viewCanvas)
        {
            base.OnDraw(viewCanvas);
            if (DrawSignatureLine)
                viewCanvas.DrawLine(10, Height * 0.8f, Width - 10, Height * 0.8f, new Paint { Color = Color.Gray, StrokeWidth = 2f });
            if (CanvasBitmap != null)
                viewCanvas.DrawBitmap(canvasBitmap, 0, 0, null);
        }
    }
}
