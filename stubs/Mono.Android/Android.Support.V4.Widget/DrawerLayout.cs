// Stand-in for the Android host (Xamarin.Android API), no pixels: the first child is the content, the others are drawers.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal bool IsOpen { get; private set; }

        public void OpenDrawer(int gravity)
        {
            IsOpen = true;
        }

        public void CloseDrawer(int gravity)
        {
            IsOpen = false;
        }
    }
}
