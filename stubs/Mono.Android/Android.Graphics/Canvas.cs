// Stand-in for the Android host (Xamarin.Android API), no pixels: a canvas that records what is drawn as readable lines.
using System.Collections.Generic;

namespace Android.Graphics
{
    public class Canvas
    {
        private readonly Bitmap _bitmap;
        private readonly List<string> _drawn = new List<string>();
        private readonly Stack<float[]> _saved = new Stack<float[]>();
        private float _tx, _ty, _sx = 1, _sy = 1;

        public Canvas(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public int Width { get { return _bitmap.Width; } }
        public int Height { get { return _bitmap.Height; } }

        // In order, e.g. `text "Lock" at 12,40 alpha=255 #FF000000`; positions and sizes in device pixels.
        internal IReadOnlyList<string> Drawn { get { return _drawn; } }

        public int Save()
        {
            _saved.Push(new[] { _tx, _ty, _sx, _sy });
            return _saved.Count;
        }

        public void Restore()
        {
            // Restore with nothing saved throws an InvalidOperationException from Stack.Pop in
            // this stub, where Android throws an IllegalStateException.
            var s = _saved.Pop();
            _tx = s[0];
            _ty = s[1];
            _sx = s[2];
            _sy = s[3];
        }

        public void Translate(float dx, float dy)
        {
            _tx += dx * _sx;
            _ty += dy * _sy;
        }

        public void Scale(float sx, float sy)
        {
            _sx *= sx;
            _sy *= sy;
        }

        public bool ClipRect(RectF rect)
        {
            // Nothing is clipped in this stub: later drawing is recorded in full, and the result
            // only says whether the rect itself is non-empty.
            return rect.Right > rect.Left && rect.Bottom > rect.Top;
        }

        public void DrawColor(Color color)
        {
            _drawn.Add("color " + color);
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
            _drawn.Add("text \"" + text + "\" at " + At(x, y) + " alpha=" + paint.Alpha + " " + paint.Color);
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            Add("bitmap " + bitmap.Name, left, top, bitmap.Width, bitmap.Height, " alpha=" + (paint == null ? 255 : paint.Alpha));
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
            Add("bitmap " + bitmap.Name, dst.Left, dst.Top, dst.Right - dst.Left, dst.Bottom - dst.Top, " alpha=" + (paint == null ? 255 : paint.Alpha));
        }

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
            Add("roundrect " + paint.Color, rect.Left, rect.Top, rect.Width(), rect.Height(), "");
        }

        public void DrawPath(Path path, Paint paint)
        {
            var bounds = new RectF();
            path.ComputeBounds(bounds, true);
            Add("path " + paint.Color, bounds.Left, bounds.Top, bounds.Width(), bounds.Height(), "");
        }

        private void Add(string what, float left, float top, float width, float height, string tail)
        {
            _drawn.Add(what + " " + (int)(width * _sx) + "x" + (int)(height * _sy) + " at " + At(left, top) + tail);
        }

        private string At(float x, float y)
        {
            return (int)(_tx + x * _sx) + "," + (int)(_ty + y * _sy);
        }
    }
}
