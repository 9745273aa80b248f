// Stand-in for the Android host (Xamarin.Android API), no pixels: paint settings the recording canvas reports.
using System;

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FakeBoldText = 32
    }

    public class Paint
    {
        public Color Color { get; set; } = new Color(unchecked((int)0xFF000000));

        public int Alpha
        {
            get { return Color.A; }
            set { Color = new Color((Color & 0xFFFFFF) | (value & 0xFF) << 24); }
        }

        public float TextSize { get; set; } = 12;

        public PaintFlags Flags { get; set; }

        // No font metrics here: an average glyph advance of 0.55 em.
        public float MeasureText(string text)
        {
            return text.Length * TextSize * 0.55f;
        }
    }
}
