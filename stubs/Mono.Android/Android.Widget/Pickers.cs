// Stand-in for the Android host (Xamarin.Android API), no pixels: date and time pickers, starting at now.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        private IOnDateChangedListener _listener;

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var now = DateTime.Now;
            Init(now.Year, now.Month - 1, now.Day, null);
        }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }

        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
        {
            Year = year;
            Month = monthOfYear;
            DayOfMonth = dayOfMonth;
            _listener = onDateChangedListener;
        }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Init(year, month, dayOfMonth, _listener);
            // The listener hears every call here, even one that repeats the same date. Android's
            // DatePicker tells it only when the date actually changes.
            _listener?.OnDateChanged(this, year, month, dayOfMonth);
        }

        public interface IOnDateChangedListener
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            CurrentHour = new Java.Lang.Integer(DateTime.Now.Hour);
            CurrentMinute = new Java.Lang.Integer(DateTime.Now.Minute);
        }

        public Java.Lang.Integer CurrentHour { get; set; }
        public Java.Lang.Integer CurrentMinute { get; set; }
        public void SetIs24HourView(Java.Lang.Boolean is24HourView)
        {
        }
    }
}
