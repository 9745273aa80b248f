// Stand-in for the Android host (Xamarin.Android API), no pixels: layout attributes and display sizes.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    // A layout element's attributes, android ones as "android:name".
    internal sealed class AttributeSet : IAttributeSet
    {
        private readonly Dictionary<string, string> _values;

        internal AttributeSet(XElement element)
        {
            _values = element.Attributes().Where(a => !a.IsNamespaceDeclaration)
                .ToDictionary(a => (a.Name.NamespaceName == Content.Res.Resources.AndroidNs ? "android:" : "") + a.Name.LocalName, a => a.Value);
        }

        internal static string Get(IAttributeSet set, string name)
        {
            return set is AttributeSet a && a._values.TryGetValue(name, out var v) ? v : null;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
    }
}
