// Stand-in for the Android host (Xamarin.Android API), no pixels: the app's packaged resources, read from its output folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Color = Android.Graphics.Color;
using BitmapFactory = Android.Graphics.BitmapFactory;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly string _dir;
        private readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly Dictionary<string, XElement> _styles = new Dictionary<string, XElement>();
        private int _nextId = 0x7f0f0000;

        internal Resources(Assembly app, string dir)
        {
            _dir = Path.Combine(dir, "Resources");
            Assets = new AssetManager(Path.Combine(dir, "Assets"));
            var resource = app.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
            foreach (var kind in resource.GetNestedTypes().Concat(typeof(Android.Resource).GetNestedTypes()).Where(k => k.Name != "Styleable"))
            {
                var android = kind.DeclaringType == typeof(Android.Resource);
                foreach (var f in kind.GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                {
                    var name = android ? "android:" + char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1) : f.Name;
                    Add(Kind(kind.Name) + "/" + name, (int)f.GetValue(null));
                }
            }
            foreach (var file in Directory.GetFiles(Path.Combine(_dir, "values"), "*.xml"))
            {
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    var name = e.Attribute("name").Value.Replace('.', '_');
                    if (e.Name == "style")
                    {
                        _styles[name] = e;
                    }
                    else
                    {
                        _values[(e.Name == "item" ? e.Attribute("type").Value : e.Name.LocalName) + "/" + name] = e.Value.Trim();
                    }
                }
            }
            var manifest = XDocument.Load(Path.Combine(dir, "Properties", "AndroidManifest.xml")).Root;
            Package = manifest.Attribute("package").Value;
            VersionName = (string)manifest.Attribute(XName.Get("versionName", AndroidNs));
            // The phone is set to English.
            Configuration = new Configuration { Locale = new Java.Util.Locale("en") };
        }

        public AssetManager Assets { get; }

        public Configuration Configuration { get; }

        /// <summary>
        /// Fixed in this stub at a 1080x1920 screen with density 3, so 1dp and 1sp are both 3 px;
        /// Android reports the device's own metrics.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3, ScaledDensity = 3 };

        internal string Package { get; }

        internal string VersionName { get; }

        public Color GetColor(int id)
        {
            return new Color(ParseColor(Value(Name(id))));
        }

        public Drawable GetDrawable(int id)
        {
            return new BitmapDrawable(this, BitmapFactory.DecodeResource(this, id));
        }

        internal string GetFilePath(int id)
        {
            return FindFile(Name(id)) ?? throw new NotFoundException("File for resource " + Name(id));
        }

        // "kind/name" of an id, e.g. "layout/Login" or "id/android:button1".
        internal string Name(int id)
        {
            return _names.TryGetValue(id, out var name) ? name : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        internal bool Has(int id)
        {
            return _names.ContainsKey(id);
        }

        // The id of "kind/name"; a name only a layout gives ("@+id/x") gets a new one, as aapt would.
        internal int Id(string name, bool create = false)
        {
            if (!_ids.TryGetValue(name, out var id))
            {
                if (!create)
                {
                    return 0;
                }
                Add(name, id = _nextId++);
            }
            return id;
        }

        internal string FindFile(string name)
        {
            var kind = name.Substring(0, name.IndexOf('/'));
            var file = name.Substring(kind.Length + 1);
            // Any folder whose name starts with the kind counts, and the first file with a
            // matching name wins. Android instead picks the folder whose qualifiers best fit the
            // device, such as its density.
            return Directory.GetDirectories(_dir, kind + "*").SelectMany(d => Directory.GetFiles(d))
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase));
        }

        // The plain value of "kind/name", references such as "@color/x" followed.
        internal string Value(string name)
        {
            return _values.TryGetValue(name, out var v) ? Resolve(v) : throw new NotFoundException(name);
        }

        internal string Resolve(string value)
        {
            return value.StartsWith("@") ? Value(value.Substring(1)) : value;
        }

        internal string Text(string value)
        {
            return value != null && value.StartsWith("@string/") ? Resolve(value) : value;
        }

        internal int Dimension(string value)
        {
            value = Resolve(value);
            var unit = value.TrimStart("-.0123456789".ToCharArray());
            var n = float.Parse(value.Substring(0, value.Length - unit.Length), CultureInfo.InvariantCulture);
            // Every unit but px and sp is scaled by Density here, so "16dp" gives 48, but in, mm
            // and pt are treated the same way, while Android converts those three by the screen's
            // dpi.
            var scale = unit == "px" ? 1 : unit == "sp" ? DisplayMetrics.ScaledDensity : DisplayMetrics.Density;
            return (int)Math.Round(n * scale);
        }

        internal TypedArray Obtain(Context context, IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            var theme = context.ThemeId != 0 ? Name(context.ThemeId).Substring(6) : null;
            var styles = new List<string>();
            var fromTheme = defStyleAttr != 0 && theme != null ? Item(theme, Name(defStyleAttr).Substring(5)) : null;
            if (fromTheme != null)
            {
                styles.Add(fromTheme.Substring(7));
            }
            // In this stub, defStyleRes is searched even when the theme has already supplied a
            // style through defStyleAttr. Android uses defStyleRes only when defStyleAttr is 0 or
            // not found in the theme.
            if (defStyleRes != 0)
            {
                styles.Add(Name(defStyleRes).Substring(6));
            }
            if (theme != null)
            {
                styles.Add(theme);
            }
            return new TypedArray(this, attrs.Select(a =>
            {
                var attr = Name(a).Substring(5);
                return AttributeSet.Get(set, attr) ?? styles.Select(s => Item(s, attr)).FirstOrDefault(v => v != null);
            }).ToArray());
        }

        // A style's item, looked for in the style and then its parents.
        private string Item(string style, string attr)
        {
            style = style.Replace('.', '_');
            if (!_styles.TryGetValue(style, out var e))
            {
                return null;
            }
            var item = e.Elements("item").FirstOrDefault(i => (string)i.Attribute("name") == attr);
            var parent = (string)e.Attribute("parent") ?? (style.Contains('_') ? style.Substring(0, style.LastIndexOf('_')) : null);
            return item != null ? item.Value.Trim() : parent == null ? null : Item(parent.Replace("@style/", ""), attr);
        }

        private void Add(string name, int id)
        {
            _names[id] = name;
            _ids[name] = id;
        }

        private static string Kind(string resourceClass)
        {
            var kind = resourceClass.ToLowerInvariant();
            return kind == "attribute" ? "attr" : kind == "dimension" ? "dimen" : kind;
        }

        private static int ParseColor(string value)
        {
            var hex = value.TrimStart('#');
            if (hex.Length <= 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            var argb = uint.Parse(hex, NumberStyles.HexNumber);
            return (int)(hex.Length == 6 ? argb | 0xFF000000 : argb);
        }

        public sealed class NotFoundException : Exception
        {
            public NotFoundException(string name) : base(name)
            {
            }
        }
    }

    public sealed class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        private readonly string _dir;

        internal AssetManager(string dir)
        {
            _dir = dir;
        }

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(_dir, fileName));
        }
    }

    public sealed class TypedArray : Java.Lang.Object
    {
        private readonly Resources _res;
        private readonly string[] _values;

        internal TypedArray(Resources res, string[] values)
        {
            _res = res;
            _values = values;
        }

        public Drawable GetDrawable(int index)
        {
            var v = _values[index];
            return v == null || !v.StartsWith("@") ? null : _res.GetDrawable(_res.Id(v.Substring(1)));
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            return _values[index] == null ? defValue : _res.Dimension(_values[index]);
        }

        public int GetInteger(int index, int defValue)
        {
            if (_values[index] == null)
            {
                return defValue;
            }
            var r = 0;
            foreach (var f in _res.Resolve(_values[index]).Split('|'))
            {
                // Only the flag names beginning, middle and end are known here (1, 2 and 4, so
                // "beginning|end" gives 5), and any other name adds 0. Android takes each name's
                // value from the attribute's definition.
                r |= int.TryParse(f, out var n) ? n : f == "beginning" ? 1 : f == "middle" ? 2 : f == "end" ? 4 : 0;
            }
            return r;
        }

        public void Recycle()
        {
        }
    }
}
