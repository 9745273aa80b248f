// Stand-in for the Android host (Xamarin.Android API), no pixels: layouts only hold their children here.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = AttributeSet.Get(attrs, "android:orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        public Orientation Orientation { get; set; }

        internal override ViewGroup.LayoutParams NewLayoutParams()
        {
            // Both sizes wrap here, whatever the orientation. A vertical LinearLayout in Android
            // gives new children MatchParent width.
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            // The weight shares out pixels, which this stand-in has none of.
            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
            }
        }
    }

    /// <summary>
    /// Children added without layout params get WrapContent here. Android's FrameLayout gives them
    /// MatchParent in both directions.
    /// </summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
