// Stand-in for the Android host (Xamarin.Android API), no pixels: audio streams (the namespace the app names).
namespace Android.Media
{
    public enum Stream
    {
        VoiceCall = 0,
        Ring = 2
    }
}
