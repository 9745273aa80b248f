// Stand-in for the Android host (Xamarin.Android API), no pixels: steps a value over its duration on the UI looper's clock.
using System;
using Android.OS;

namespace Android.Animation
{
    public class ValueAnimator : Animator
    {
        private const int FrameMillis = 16;

        private readonly double[] _given;
        private readonly bool _isInt;
        private double[] _values;
        private long _duration = 300;
        private ITimeInterpolator _interpolator;
        private ITypeEvaluator _evaluator;
        private Handler _handler;
        private long _startTime;
        private int _run;
        private bool _started, _running;

        private protected ValueAnimator(double[] values, bool isInt)
        {
            _given = values;
            _isInt = isInt;
        }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public long StartDelay { get; set; }

        public override bool IsRunning { get { return _running; } }

        public ValueAnimator SetDuration(long duration)
        {
            _duration = duration;
            return this;
        }

        public void SetInterpolator(ITimeInterpolator value)
        {
            _interpolator = value;
        }

        public void SetEvaluator(ITypeEvaluator value)
        {
            _evaluator = value;
        }

        // Restarting a started animator drops its pending frames.
        public override void Start()
        {
            int run = ++_run;
            _started = true;
            _running = false;
            _handler = new Handler(Looper.MainLooper);
            Action begin = () =>
            {
                if (run != _run)
                {
                    return;
                }
                _values = _given.Length > 1 ? _given : new[] { ReadStartValue(), _given[0] };
                _startTime = SystemClock.UptimeMillis();
                _running = true;
                Frame(run);
            };
            if (StartDelay > 0)
            {
                _handler.PostDelayed(begin, StartDelay);
            }
            else
            {
                begin();
            }
        }

        /// <summary>
        /// Cancel raises only AnimationEnd and leaves the value where the last frame put it,
        /// whereas Android calls onAnimationCancel before onAnimationEnd.
        /// </summary>
        public override void Cancel()
        {
            if (_started)
            {
                Stop();
            }
        }

        private void Frame(int run)
        {
            if (run != _run)
            {
                return;
            }
            float fraction = _duration <= 0 ? 1 : Math.Min(1f, (SystemClock.UptimeMillis() - _startTime) / (float)_duration);
            int n = _values.Length;
            if (fraction >= 1)
            {
                SetAnimatedValue(_isInt ? (object)(int)_values[n - 1] : (float)_values[n - 1]);
            }
            else
            {
                float at = (_interpolator == null ? (float)(Math.Cos((fraction + 1) * Math.PI) / 2 + 0.5) : _interpolator.GetInterpolation(fraction)) * (n - 1);
                int i = Math.Clamp((int)at, 0, n - 2);
                float t = at - i;
                double a = _values[i], b = _values[i + 1];
                // The evaluator is used only for int values in this stub, whereas Android's
                // setEvaluator also computes the values of float animations.
                SetAnimatedValue(!_isInt ? (object)(float)(a + t * (b - a)) : _evaluator != null ? _evaluator.Evaluate(t, (int)a, (int)b) : (int)(a + t * (float)(b - a)));
            }
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            if (run != _run)
            {
                return;
            }
            if (fraction >= 1)
            {
                Stop();
            }
            else
            {
                // Frames come every 16 ms of the looper's clock, whereas Android paces them by the
                // Choreographer's display frames.
                _handler.PostDelayed(() => Frame(run), FrameMillis);
            }
        }

        private void Stop()
        {
            _run++;
            _started = false;
            _running = false;
            RaiseEnd();
        }

        private protected virtual double ReadStartValue()
        {
            return 0;
        }

        private protected virtual void SetAnimatedValue(object value)
        {
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }
}
