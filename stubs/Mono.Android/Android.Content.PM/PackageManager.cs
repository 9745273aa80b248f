// Stand-in for the Android host (Xamarin.Android API), no pixels: the installed package as the manifest names it.
using System;

namespace Android.Content.PM
{
    public sealed class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var res = Android.App.Application.Res;
            // Only the app's own package is known in this stub, so any other name throws, and the
            // flags are ignored.
            if (packageName != res.Package)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo { VersionName = res.VersionName };
        }

        public sealed class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    public sealed class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024
    }
}
