/*
 * Draws one line of text with a bitmap icon beside it, centred on a given point. The abstract base
 * measures the text once, holds the text and icon paints and stores the top-left origin. Each
 * subclass's Draw puts the icon after or before the text, with IconPadding between them. Alpha
 * fades text and icon together.
 */
using Android.Content;
using Android.Graphics;
using Java.Lang;

namespace Ralsaza.Client.Android.Widgets
{
    internal abstract class TextWithIcon : Object
    {
        private readonly Context _context;
        private readonly Paint _textPaint;
        private readonly Paint _iconPaint;

        private readonly string _text;
        private readonly Bitmap _icon;
        private readonly float _textSize;
        private readonly float _textWidth;
        private readonly float _textHeight;
        private bool _isBold;
        private float _x;
        private float _y;
        
        public abstract void Draw(Canvas canvas);

        public TextWithIcon(Context context, string text, float size, Bitmap icon)
        {
            _context = context;
            _text = text;
            _icon = icon;
            _textSize = size;
            
            _textPaint = new Paint
            {
                TextSize = _textSize,
                Color = _context.Resources.GetColor(Resource.Color.default_text_color)
            };
            _textWidth = _textPaint.MeasureText(_text);
            // 0.7 of the text size is used as the text height for vertical centring. The height
            // and the measured width are fixed at construction.
            _textHeight = _textSize * 0.7f;

            _iconPaint = new Paint();
            // Starts centred on the origin. This already reads Icon.Width, so the icon must not be
            // null.
            SetPosition(0, 0);
        }

        public bool IsBold
        {
            get { return _isBold; }
            set { _isBold = value; }
        }

        public float TotalWidth
        {
            // This is the width of the whole text-gap-icon group, and SetPosition uses it to
            // centre the group.
            get { return _textWidth + IconPadding + Icon.Width; }
        }

        public int Alpha
        {
            get { return _textPaint.Alpha; }
            set
            {
                _textPaint.Alpha = value;
                _iconPaint.Alpha = value;
            }
        }

        /// <summary>
        /// Exported so that the fading animators can reach Alpha as a property.
        /// </summary>
        [Java.Interop.Export]
        public int getAlpha()
        {
            return Alpha;
        }

        [Java.Interop.Export]
        public void setAlpha(int alpha)
        {
            Alpha = alpha;
        }

        protected string Text
        {
            get { return _text; }
        }

        protected Bitmap Icon
        {
            get { return _icon; }
        }

        protected Paint TextPaint
        {
            get { return _textPaint; }
        }

        protected Paint IconPaint
        {
            get { return _iconPaint; }
        }

        protected float TextWidth
        {
            get { return _textWidth; }
        }

        protected float TextHeight
        {
            get { return _textHeight; }
        }

        protected float X
        {
            get { return _x; }
        }

        protected float Y
        {
            get { return _y; }
        }
        
        protected float IconPadding
        {
            get { return 15.0f; }
        }
        
        /// <summary>
        /// Turns a centre point into the top-left origin kept in X and Y. For example, text 100
        /// wide, an icon 40 wide and size 20 give a total width of 155 and a height of 14, so
        /// SetPosition(200, 50) stores X 122.5 and Y 43.
        /// </summary>
        public void SetPosition(float x, float y)
        {
            _x = x - TotalWidth / 2;
            _y = y - _textHeight / 2;
        }
    }

    internal sealed class TextWithRightSidedIcon : TextWithIcon
    {
        public TextWithRightSidedIcon(Context context, string text, float size, Bitmap icon) : base(context, text, size, icon) { }

        public override void Draw(Canvas canvas)
        {
            if (IsBold)
            {
                TextPaint.Flags = PaintFlags.FakeBoldText;
            }

            // A baseline at Y + TextHeight lies half the text height below the centre point: 57
            // for a centre of 50 in the example above.
            canvas.DrawText(Text, X, Y + TextHeight, TextPaint);
            // The icon starts after the text and the 15-unit gap, and its top is set so that its
            // middle lines up with the centre point.
            canvas.DrawBitmap(Icon, X + IconPadding + TextWidth, Y + TextHeight / 2 - Icon.Height / 2, IconPaint);
        }
    }

    internal sealed class TextWithLeftSidedIcon : TextWithIcon
    {
        public TextWithLeftSidedIcon(Context context, string text, float size, Bitmap icon) : base(context, text, size, icon) { }

        public override void Draw(Canvas canvas)
        {
            if (IsBold)
            {
                TextPaint.Flags = PaintFlags.FakeBoldText;    
            }
            
            // The vertical centring matches the right-sided form, but the icon sits at X and the
            // text starts after the icon's width plus the gap.
            canvas.DrawBitmap(Icon, X, Y + TextHeight / 2 - Icon.Height / 2, IconPaint);
            canvas.DrawText(Text, X + IconPadding + Icon.Width, Y + TextHeight, TextPaint);
        }
    }
}
