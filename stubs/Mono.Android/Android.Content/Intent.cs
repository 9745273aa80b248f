// Stand-in for the Android host (Xamarin.Android API), no pixels: a request to start an activity, with extras.
using System;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionCall = "android.intent.action.CALL";

        private readonly Bundle _extras = new Bundle();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            // The context is ignored in this stub: only the activity type is kept as the
            // component.
            Component = type;
        }

        internal Type Component { get; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        public ActivityFlags Flags { get; set; }

        public Intent PutExtra(string name, string value)
        {
            _extras.Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            _extras.Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            _extras.Values[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return _extras.Get<string>(name, null);
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return _extras.Get(name, defaultValue);
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return _extras.Get(name, defaultValue);
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}
