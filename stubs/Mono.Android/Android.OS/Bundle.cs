// Stand-in for the Android host (Xamarin.Android API), no pixels: a bag of named values.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }

        internal T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        }
    }
}
