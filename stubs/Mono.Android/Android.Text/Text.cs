// Stand-in for the Android host (Xamarin.Android API), no pixels: text-change event data.
namespace Android.Text
{
    public class AfterTextChangedEventArgs : System.EventArgs
    {
    }
}
