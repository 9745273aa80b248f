// Stand-in for the Android host (Xamarin.Android API), no pixels: binding helpers the generated code names.
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The app's Resource class already holds the final ids.
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
