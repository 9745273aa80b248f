// Stand-in for the Android host (Xamarin.Android API), no pixels: interpolators.
using Android.Animation;

namespace Android.Views.Animations
{
    public interface IInterpolator : ITimeInterpolator
    {
    }

    public class DecelerateInterpolator : IInterpolator
    {
        public float GetInterpolation(float input)
        {
            return 1 - (1 - input) * (1 - input);
        }
    }
}
