// Stand-in for the Android host (Xamarin.Android API), no pixels: the animator base, interpolator and evaluator contracts.
using System;

namespace Android.Animation
{
    public abstract class Animator
    {
        public event EventHandler AnimationEnd;

        public abstract bool IsRunning { get; }

        public abstract void Start();

        // Like Android, cancelling a started animator also raises AnimationEnd.
        public abstract void Cancel();

        public void RemoveAllListeners()
        {
            AnimationEnd = null;
        }

        // Last thing an animator does when it stops, so a handler may start it again.
        internal void RaiseEnd()
        {
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
    }

    public interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }

    public interface ITypeEvaluator
    {
        internal int Evaluate(float fraction, int startValue, int endValue);
    }

    // Blends each of the four channels on its own.
    public class ArgbEvaluator : ITypeEvaluator
    {
        int ITypeEvaluator.Evaluate(float fraction, int startValue, int endValue)
        {
            int result = 0;
            for (int shift = 0; shift < 32; shift += 8)
            {
                int a = (startValue >> shift) & 0xFF, b = (endValue >> shift) & 0xFF;
                result |= ((int)(a + fraction * (b - a)) & 0xFF) << shift;
            }
            return result;
        }
    }
}
