// Stand-in for the Android host (Xamarin.Android API), no pixels: an ARGB colour.
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public static Color White { get { return new Color(-1); } }

        public byte A { get { return (byte)(_argb >> 24); } }
        public byte R { get { return (byte)(_argb >> 16); } }
        public byte G { get { return (byte)(_argb >> 8); } }
        public byte B { get { return (byte)_argb; } }

        public static implicit operator int(Color color)
        {
            return color._argb;
        }

        public override string ToString()
        {
            return "#" + _argb.ToString("X8");
        }
    }
}
