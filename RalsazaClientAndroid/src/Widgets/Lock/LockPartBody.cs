/*
 * Draws the padlock body as a rounded rectangle centred on the origin and shifted down by Y. It
 * also exposes the y just above its top edge, a value suited to clipping a shackle.
 */
using Android.Content.Res;
using Android.Graphics;

namespace Ralsaza.Client.Android.Widgets.Lock
{
    internal sealed class LockPartBody : LockPart
    {
        private const float PADDING = 3.0f;

        private readonly RectF _lockBody;

        public LockPartBody(Resources resources) : base(resources)
        {
            // The body is 128 wide and about 120 tall and is centred on the origin, so Draw only
            // needs a vertical shift.
            _lockBody = new RectF
            {
                Top = -60.000004f,
                Bottom = 60.000004f,
                Left = -64.0f,
                Right = 64.0f
            };
        }

        public float ClippingY
        {
            // The top is -60.000004, so this returns Y - 63.000004, three units above the body's
            // top edge.
            get { return Y + _lockBody.Top - PADDING; }
        }

        public override void Draw(Canvas canvas)
        {
            canvas.Save();
            canvas.Translate(0, Y);
            canvas.DrawRoundRect(_lockBody, 10.0f, 10.0f, LockPaint);
            canvas.Restore();
        }
    }
}
