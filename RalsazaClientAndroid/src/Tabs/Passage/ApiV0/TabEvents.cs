/*
 * Shows passage event logs as a list tab. The first view creation calls Reload, which updates the
 * action bar and fetches logs through the API. Later view creations call Reset, which binds the
 * cached logs again without a fetch. EventArrayAdapter turns each log into a row with its event
 * description, performer, icon and time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsaza.Client.Android.Activities.Passage.ApiV0;
using Ralsaza.Client.ApiV0.Model.Passage;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using global::Android.Content;
using global::Android.Views;
using global::Android.Widget;
using Ralsaza.Client.Android.Widgets;
using R = Ralsaza.Client.Android.Resource;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV0
{
    sealed class TabEvents : TabPassageBase
    {
        const int MAX_EVENTS = 100;

        IEnumerable<DoormanLog> _logs;
        ListView _eventsListView;
        /// <summary>
        /// The left button opens the menu drawer and the right button reloads the logs.
        /// </summary>
        protected override DoormanActionBar.Data ActionBarData
        {
            get
            {
                return DoormanActionBar.Data.BackwardAndForward(
                    R.Drawable.ic_action_menu_light, OpenMenu,
                    R.Drawable.ic_action_refresh_light, Reload);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(R.Layout.tab_events, container, false);
            _eventsListView = view.FindViewById<ListView>(R.Id.listViewEvents);
            return view;
        }

        /// <summary>
        /// base.Reload runs first, so the action bar is updated before the await; when the response
        /// has no value, the list keeps whatever adapter it already had.
        /// </summary>
        protected override async void Reload()
        {
            base.Reload();

            var logsResponse = await Api.GetLogsV0Async();

            if (logsResponse.HasValue)
            {
                _logs = logsResponse.Right;
                _eventsListView.Adapter = new EventArrayAdapter(Activity, _logs);
            }
        }

        protected override void Reset()
        {
            // Before any load has succeeded, Reset binds an empty sequence instead of null.
            if (_logs == null)
                _logs = Enumerable.Empty<DoormanLog>();
            _eventsListView.Adapter = new EventArrayAdapter(Activity, _logs);
        }

        sealed class EventArrayAdapter : ArrayAdapter<DoormanLog>
        {
            readonly Context _context;
            readonly IEnumerable<DoormanLog> _values;

            /// <summary>
            /// The base adapter gets a list copy, which sets its row count, while rows are read
            /// from the original sequence by position.
            /// </summary>
            public EventArrayAdapter(Context context, IEnumerable<DoormanLog> values)
                : base(context, R.Layout.row_event, values.ToList())
            {
                _context = context;
                _values = values;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A new row is inflated on every call, and convertView is not reused.
                var inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
                var rowView = inflater.Inflate(R.Layout.row_event, parent, false);
                // ElementAt walks the sequence up to the position, so position 3 yields the fourth
                // log.
                var log = _values.ElementAt(position);
                var eventTitleTextView = rowView.FindViewById<TextView>(R.Id.event_title);
                var eventSubtitleTextView = rowView.FindViewById<TextView>(R.Id.event_subtitle);
                eventTitleTextView.Text = log.EventTypeDescription;
                eventSubtitleTextView.Text = log.PerformedBy;
                var iconView = rowView.FindViewById<ImageView>(R.Id.event_icon);
                iconView.SetImageResource(log.GetIconId());
                var eventTimeView = rowView.FindViewById<TextView>(R.Id.event_time);
                eventTimeView.Text = log.GetTime();
                return rowView;
            }
        }
    }
}
