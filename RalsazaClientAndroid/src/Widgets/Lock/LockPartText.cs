/*
 * Draws a fixed text label centred horizontally on the origin and vertically around Y. It sets
 * this part's paint to white at the given size and measures the text once in the constructor.
 */
using Android.Content.Res;
using Android.Graphics;

namespace Ralsaza.Client.Android.Widgets.Lock
{
    internal sealed class LockPartText : LockPart
    {
        private readonly string _text;
        private readonly float _textWidth;
        private readonly float _textHeight;

        public LockPartText(Resources resources, string text, float textSize) : base(resources)
        {
            _text = text;
            LockPaint.TextSize = textSize;
            LockPaint.Color = Color.White;

            _textWidth = LockPaint.MeasureText(_text);
            // 0.7 of the size serves as the text height. With size 40 the height is 28, so Draw
            // puts the baseline 14 below Y.
            _textHeight = textSize * 0.7f;
        }

        public override void Draw(Canvas canvas)
        {
            canvas.Save();
            canvas.Translate(-_textWidth / 2, _textHeight / 2);
            canvas.DrawText(_text, 0, Y, LockPaint);
            canvas.Restore();
        }
    }
}
