// Stand-in for the Android host (Xamarin.Android API), no pixels: a one-finger touch event.
namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3
    }

    public sealed class MotionEvent
    {
        private float _x, _y;

        public MotionEventActions Action { get; set; }
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            // metaState is dropped here; Android's MotionEvent keeps it and reports it through
            // MetaState.
            return new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, _x = x, _y = y };
        }

        public float GetX()
        {
            return _x;
        }

        public float GetY()
        {
            return _y;
        }
    }
}
