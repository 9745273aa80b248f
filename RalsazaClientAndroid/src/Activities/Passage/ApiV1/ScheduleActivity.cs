/*
 * Lets the user pick an optional start and end moment for a schedule and hands them back to the
 * calling activity. OnCreate wires each check box to its date and time pickers, then fills them
 * from the UTC strings in the launching intent via Parse. The From and To properties convert
 * between local picker values and UTC DateTime, and an unchecked box means no bound. OnOk writes
 * the checked bounds back as strings in a result intent, and OnCancel returns Canceled with no
 * data.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Activities.Passage.ApiV1
{
    [Activity(Label="Ralsaza", ScreenOrientation=ScreenOrientation.Portrait, ConfigurationChanges=ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    sealed class ScheduleActivity : BaseActivityWithActionBar
    {
        private CheckBox _chkFrom;
        private DatePicker _datepickerFrom;
        private TimePicker _timepickerFrom;
        private CheckBox _chkTo;
        private DatePicker _datepickerTo;
        private TimePicker _timepickerTo;

        protected override DoormanActionBar.Data ActionBarData
        {
            get
            {
                return DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.chevron_left, OnCancel, Resource.Drawable.ic_ok, OnOk);
            }
        }

        /// <summary>
        /// Null when the box is unchecked. The getter builds a local time from the pickers, drops
        /// the seconds and converts the result to UTC. The picker month is zero based, so March
        /// reads 2 and becomes 3. The setter converts to local time for display. A null value
        /// unchecks the box but still loads the current time, so the pickers already hold it if the
        /// box is checked later.
        /// </summary>
        private DateTime? From
        {
            get
            {
                if (!_chkFrom.Checked)
                    return null;
		        return new DateTime(_datepickerFrom.Year, _datepickerFrom.Month + 1, _datepickerFrom.DayOfMonth, (int)_timepickerFrom.CurrentHour, (int)_timepickerFrom.CurrentMinute, 0, DateTimeKind.Local).ToUniversalTime();
            }
            set
            {
                _chkFrom.Checked = value != null; 
                var date = (value ?? DateTime.UtcNow).ToLocalTime();
                _datepickerFrom.Init(date.Year, date.Month - 1, date.Day, null);
                _timepickerFrom.CurrentHour = new Java.Lang.Integer(date.Hour);
                _timepickerFrom.CurrentMinute = new Java.Lang.Integer(date.Minute);
            }
        }

        /// <summary>
        /// Same conversion as From, applied to the end bound and its own pickers.
        /// </summary>
        private DateTime? To
        {
            get
            {
                if (!_chkTo.Checked)
                    return null;
                return new DateTime(_datepickerTo.Year, _datepickerTo.Month + 1, _datepickerTo.DayOfMonth, (int)_timepickerTo.CurrentHour, (int)_timepickerTo.CurrentMinute, 0, DateTimeKind.Local).ToUniversalTime();
            }
            set
            {
                _chkTo.Checked = value != null;
                var date = (value ?? DateTime.UtcNow).ToLocalTime();
                _datepickerTo.Init(date.Year, date.Month - 1, date.Day, null);
                _timepickerTo.CurrentHour = new Java.Lang.Integer(date.Hour);
                _timepickerTo.CurrentMinute = new Java.Lang.Integer(date.Minute);
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            Initialize(Resource.Layout.passage_schedule);

            FindViewById<TextView>(Resource.Id.label_from).Text = Strings.From;
            FindViewById<TextView>(Resource.Id.label_to).Text = Strings.To;
            _chkFrom = FindViewById<CheckBox>(Resource.Id.chk_from);
	        _chkFrom.CheckedChange += OnFromChecked;
			_datepickerFrom = FindViewById<DatePicker>(Resource.Id.datepicker_from);
			_timepickerFrom = FindViewById<TimePicker>(Resource.Id.timepicker_from);
	        _timepickerFrom.SetIs24HourView(new Java.Lang.Boolean(true));
			_chkTo = FindViewById<CheckBox>(Resource.Id.chk_to);
	        _chkTo.CheckedChange += OnToChecked;
			_datepickerTo = FindViewById<DatePicker>(Resource.Id.datepicker_to);
			_timepickerTo = FindViewById<TimePicker>(Resource.Id.timepicker_to);
	        _timepickerTo.SetIs24HourView(new Java.Lang.Boolean(true));

            // Runs after the pickers are found, because the setters write to them. A missing or
            // unparsable extra leaves that bound unchecked.
            From = Parse(Intent, Intents.SCHEDULE_FROM);
            To = Parse(Intent, Intents.SCHEDULE_TO);
        }

        private static DateTime? Parse(Intent data, string name)
        {
            var stringValue = data.GetStringExtra(name);
	        DateTime result;
            if (!String.IsNullOrEmpty(stringValue) && DateTime.TryParse(stringValue, out result))
                return new DateTime(result.Ticks, DateTimeKind.Utc);
            return null;
        }

	    /// <summary>
	    /// While the start bound is off, its pickers are hidden with Gone, so they take no layout
	    /// space.
	    /// </summary>
	    private void OnFromChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			_datepickerFrom.Visibility = e.IsChecked ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
            _timepickerFrom.Visibility = e.IsChecked ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
		}

	    private void OnToChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			_datepickerTo.Visibility = e.IsChecked ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
	        _timepickerTo.Visibility = e.IsChecked ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
		}

        private void OnCancel()
        {
            SetResult(Result.Canceled);
            Finish();
        }

        /// <summary>
        /// Each getter is read twice and rebuilds its value from the pickers each time. Only
        /// checked bounds get an extra, so an absent extra means no bound.
        /// </summary>
        private void OnOk()
        {
            var intent = new Intent();
            if (From != null)
                intent = intent.PutExtra(Intents.SCHEDULE_FROM, From.Value.ToString());
            if (To != null)
                intent = intent.PutExtra(Intents.SCHEDULE_TO, To.Value.ToString());
            SetResult(Result.Ok, intent);
            Finish();
        }
    }
}
