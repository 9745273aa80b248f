// Stand-in for the Android host (Xamarin.Android API), no pixels: a parsed URI such as tel:123.
namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public string SchemeSpecificPart { get { return _text.Substring(_text.IndexOf(':') + 1); } }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }
    }
}
