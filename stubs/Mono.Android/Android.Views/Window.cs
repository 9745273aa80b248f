// Stand-in for the Android host (Xamarin.Android API), no pixels: an activity's or dialog's window and the one display.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            Decor = new FrameLayout(context) { IsDecor = true };
        }

        // The root of the window's view tree; content views go into it.
        public View DecorView { get { return Decor; } }

        internal FrameLayout Decor { get; }

        public IWindowManager WindowManager { get { return Display.Manager; } }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public bool RequestFeature(WindowFeatures featureId)
        {
            // This always returns true and never throws. Android's Window.RequestFeature throws
            // AndroidRuntimeException once content has been added.
            return true;
        }

        public void SetSoftInputMode(SoftInput mode)
        {
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        internal static readonly Manager Manager = new Manager();

        public void GetSize(Point outSize)
        {
            var m = Android.App.Application.Res.DisplayMetrics;
            outSize.X = m.WidthPixels;
            outSize.Y = m.HeightPixels;
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var m = Android.App.Application.Res.DisplayMetrics;
            outMetrics.WidthPixels = m.WidthPixels;
            outMetrics.HeightPixels = m.HeightPixels;
            outMetrics.Density = m.Density;
            outMetrics.ScaledDensity = m.ScaledDensity;
        }
    }

    internal sealed class Manager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public int CopyFrom(WindowManagerLayoutParams o)
        {
            // Only Width and Height are copied, and 0 is returned. Android copies every field and
            // returns flags for the fields that changed.
            Width = o.Width;
            Height = o.Height;
            return 0;
        }
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    [Flags]
    public enum SoftInput
    {
        StateVisible = 4
    }
}
