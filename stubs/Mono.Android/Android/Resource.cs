// Stand-in for the Android host (Xamarin.Android API), no pixels: the framework's own resource ids (android.R).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int Divider = 16843049;
            public const int ShowDividers = 16843561;
            public const int DividerPadding = 16843562;
        }

        public sealed class Id
        {
            public const int Message = 16908299;
            public const int Title = 16908310;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
        }
    }
}
