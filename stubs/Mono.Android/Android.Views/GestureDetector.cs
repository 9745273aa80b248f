// Stand-in for the Android host (Xamarin.Android API), no pixels: turns touch events into down, scroll, fling and tap.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.Views
{
    public class GestureDetector
    {
        // Android's defaults at density 1: touch slop in px, fling velocities in px/s, velocity window in ms.
        private const float TouchSlop = 8, MinFlingVelocity = 50, MaxFlingVelocity = 8000;
        private const long VelocityWindow = 100;

        private readonly IOnGestureListener _listener;
        private readonly List<(long Time, float X, float Y)> _track = new List<(long, float, float)>();
        private MotionEvent _down;
        private float _lastX, _lastY;
        private bool _inTapRegion;

        /// <summary>
        /// The context is ignored, so slop and velocities stay at density 1; Android scales them by
        /// the screen density.
        /// </summary>
        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// OnShowPress and OnLongPress are never called, and Cancel is not handled; Android posts
        /// the first two on timers after a down and resets on Cancel.
        /// </summary>
        public bool OnTouchEvent(MotionEvent ev)
        {
            float x = ev.GetX(), y = ev.GetY();
            if (ev.Action == MotionEventActions.Down)
            {
                _track.Clear();
            }
            _track.Add((ev.EventTime, x, y));
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    _down = ev;
                    _lastX = x;
                    _lastY = y;
                    _inTapRegion = true;
                    return _listener.OnDown(ev);
                case MotionEventActions.Move:
                    float distX = _lastX - x, distY = _lastY - y;
                    if (_inTapRegion)
                    {
                        float dx = x - _down.GetX(), dy = y - _down.GetY();
                        if (dx * dx + dy * dy <= TouchSlop * TouchSlop)
                        {
                            return false;
                        }
                        _inTapRegion = false;
                    }
                    else if (Math.Abs(distX) < 1 && Math.Abs(distY) < 1)
                    {
                        return false;
                    }
                    _lastX = x;
                    _lastY = y;
                    return _listener.OnScroll(_down, ev, distX, distY);
                case MotionEventActions.Up:
                    if (_inTapRegion)
                    {
                        return _listener.OnSingleTapUp(ev);
                    }
                    // Velocity is the straight slope between the first and last points of the last
                    // 100 ms, not the fitted estimate of Android's VelocityTracker.
                    var recent = _track.Where(p => ev.EventTime - p.Time <= VelocityWindow).ToList();
                    long dt = recent[recent.Count - 1].Time - recent[0].Time;
                    float vx = dt > 0 ? Velocity(recent[recent.Count - 1].X - recent[0].X, dt) : 0;
                    float vy = dt > 0 ? Velocity(recent[recent.Count - 1].Y - recent[0].Y, dt) : 0;
                    if (Math.Abs(vx) > MinFlingVelocity || Math.Abs(vy) > MinFlingVelocity)
                    {
                        return _listener.OnFling(_down, ev, vx, vy);
                    }
                    return false;
            }
            return false;
        }

        private static float Velocity(float distance, long millis)
        {
            return Math.Clamp(distance * 1000 / millis, -MaxFlingVelocity, MaxFlingVelocity);
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}
