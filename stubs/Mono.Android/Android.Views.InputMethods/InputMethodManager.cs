// Stand-in for the Android host (Xamarin.Android API), no pixels: the soft keyboard, which this phone never draws.
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return true;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            return true;
        }
    }

    public enum HideSoftInputFlags
    {
        None = 0
    }

    public enum ShowFlags
    {
        Implicit = 1
    }

    public enum ImeAction
    {
        Next = 5,
        Done = 6
    }
}
