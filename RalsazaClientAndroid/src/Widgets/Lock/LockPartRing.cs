/*
 * Draws the padlock shackle as a closed outline and clips away the part below a set y. The path is
 * built lazily on the first Draw and is rebuilt only when its size changes. The clip bottom stays
 * 0 until SetClippingY is called, so that call should come before drawing.
 */
using Android.Content.Res;
using Android.Graphics;

namespace Ralsaza.Client.Android.Widgets.Lock
{
    internal sealed class LockPartRing : LockPart
    {
        private Path _path;
        private RectF _boundsRing;
        private RectF _clipRect;

        private float _width;
        private float _height;
        private float _clipping;

        public LockPartRing(Resources resources) : base(resources)
        {
            // Bottom is left for Draw to fill in with the clipping y; the other edges lie well
            // outside the drawn shape.
            _clipRect = new RectF
            {
                Left = -200,
                Right = 200,
                Top = -200
            };
        }

        public void SetClippingY(float y)
        {
            _clipping = y;
        }

        public override void Draw(Canvas canvas)
        {
            SetSize(104, 140);

            canvas.Save();

            // The clip is applied before the translations, so the clipping y is in the canvas's
            // incoming coordinates and does not move with Y.
            _clipRect.Bottom = _clipping;
            canvas.ClipRect(_clipRect);

            canvas.Translate(0, Y);
            canvas.Translate(-1 * _boundsRing.Width() / 2, -1 * _boundsRing.Height() / 2);
            canvas.DrawPath(_path, LockPaint);

            canvas.Restore();
        }

        private void SetSize(float width, float height)
        {
            if (width != _width || height != _height)
            {
                _width = width;
                _height = height;
                RecalculatePath();
            }
        }

        /// <summary>
        /// With 104 by 140, border is 15.4 and the arches meet the legs at y 70. The right leg runs
        /// down to 160, and the shorter left leg ends at 105 with a small notch between about 86
        /// and 95.
        /// </summary>
        private void RecalculatePath()
        {
            var border = 0.11f * _height;
            const float top = 0.5f;
            const float bottom = 0.75f;

            _path = new Path();
            _path.MoveTo(_width - border, _height + 20);
            _path.LineTo(_width, _height + 20);
            _path.LineTo(_width, top * _height);
            _path.CubicTo(_width, 0.0f, 0.0f, 0.0f, 0.0f, top * _height);
            _path.LineTo(0.0f, bottom * _height);
            _path.CubicTo(0.0f,  bottom * _height * 1.04f, border, bottom * _height * 1.04f, border, bottom * _height);
            _path.LineTo(border, bottom * _height * 0.9f);
            _path.LineTo(border * 0.75f, bottom * _height * 0.9f);
            _path.QuadTo(border * 0.75f, bottom * _height * 0.82f, border, bottom * _height * 0.82f);
            _path.LineTo(border, top * _height);
            _path.CubicTo(border, border * 1.3f, _width - border, border * 1.3f, _width - border, top * _height);
            _path.Close();

            _boundsRing = new RectF();
            // ReSharper disable once RedundantArgumentName
            _path.ComputeBounds(_boundsRing, exact: true);

        }
    }
}
