// Stand-in for the Android host (Xamarin.Android API), no pixels: the phone's locale.
namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        internal Locale(string language)
        {
            Language = language;
        }

        public string Language { get; }
    }
}
