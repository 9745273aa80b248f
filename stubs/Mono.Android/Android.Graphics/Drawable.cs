// Stand-in for the Android host (Xamarin.Android API), no pixels: drawables that draw onto the recording canvas.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
        public Rect Bounds { get; } = new Rect();

        public virtual int IntrinsicWidth { get { return -1; } }
        public virtual int IntrinsicHeight { get { return -1; } }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds.Left = left;
            Bounds.Top = top;
            Bounds.Right = right;
            Bounds.Bottom = bottom;
        }

        public abstract void Draw(Canvas canvas);
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth { get { return Bitmap.Width; } }
        public override int IntrinsicHeight { get { return Bitmap.Height; } }

        public override void Draw(Canvas canvas)
        {
            canvas.DrawBitmap(Bitmap, null, Bounds, null);
        }
    }
}
