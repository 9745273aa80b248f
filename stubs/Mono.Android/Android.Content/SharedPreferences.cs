// Stand-in for the Android host (Xamarin.Android API), no pixels: preferences kept as <data>/shared_prefs/<name>.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        bool Commit();
    }

    internal sealed class SharedPreferences : ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> _open = new Dictionary<string, SharedPreferences>();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly string _file;

        private SharedPreferences(string name)
        {
            // Stored as JSON in this stub, while Android keeps shared_prefs/<name>.xml.
            _file = Path.Combine(Application.DataDir, "shared_prefs", name + ".json");
            if (File.Exists(_file))
            {
                foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_file)))
                {
                    var v = p.Value;
                    _values[p.Key] = v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? v.GetInt32() : (object)v.GetBoolean();
                }
            }
        }

        internal static SharedPreferences Get(string name)
        {
            lock (_open)
            {
                if (!_open.TryGetValue(name, out var prefs))
                {
                    _open[name] = prefs = new SharedPreferences(name);
                }
                return prefs;
            }
        }

        public string GetString(string key, string defValue)
        {
            return (string)Get(key, defValue);
        }

        public bool GetBoolean(string key, bool defValue)
        {
            return (bool)Get(key, defValue);
        }

        public int GetInt(string key, int defValue)
        {
            return (int)Get(key, defValue);
        }

        private object Get(string key, object defValue)
        {
            lock (_values)
            {
                return _values.TryGetValue(key, out var v) ? v : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private sealed class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _prefs;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences prefs)
            {
                _prefs = prefs;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                _changes[key] = value;
                return this;
            }

            public bool Commit()
            {
                lock (_prefs._values)
                {
                    foreach (var c in _changes)
                    {
                        if (c.Value == null)
                        {
                            _prefs._values.Remove(c.Key);
                        }
                        else
                        {
                            _prefs._values[c.Key] = c.Value;
                        }
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(_prefs._file));
                    File.WriteAllText(_prefs._file, JsonSerializer.Serialize(_prefs._values));
                }
                // Always true in this stub: a failed write throws an exception rather than making
                // Android's commit return false.
                return true;
            }
        }
    }
}
