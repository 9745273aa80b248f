/*
 * Shows doorman log events as a list inside a passage tab. OnCreateView must run first, since it
 * captures the list view that Reload and Reset later fill. Reload lets the base class refresh the
 * action bar, then awaits the logs from the API and, if the result holds a value, keeps the logs
 * and binds a new adapter. Reset binds the logs kept from the last successful reload, or an empty
 * sequence if there are none. The nested adapter fills one row per log with its description, user,
 * icon and time.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsaza.Client.ApiV1.Model.Passage;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV1
{
    internal sealed class TabEvents : TabPassageBase
    {
        /*
         * Constants
         */
        private const int MAX_EVENTS = 100;

        /*
         * Data
         */
        protected override Widgets.DoormanActionBar.Data ActionBarData =>
            Widgets.DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.doormanActionBarMenu, OpenMenu, Resource.Drawable.doormanActionBarReload, Reload);

        /// <summary>
        /// Null until a reload succeeds, and shared with Reset so a reset shows the logs from the
        /// last successful reload.
        /// </summary>
        private IEnumerable<DoormanLog> _logs;

        /*
         * Views
         */
        private ListView _eventsListView;

        /*
         * Overrides
         */
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false lets the fragment framework attach the returned view itself.
            var view = inflater.Inflate(Resource.Layout.Passage_Fragment_Events, container, false);

            _eventsListView = view.FindViewById<ListView>(Resource.Id.Passage_Fragment_Events_ListView);

            return view;
        }

        /*
         * Reload
         */
        protected override async void Reload()
        {
            //
            // Start reload.
            base.Reload();

            //
            // Reload logs.
            var resultListDoormanLog = await Api.GetLogsAsync();
            // If the result has no value, the previous logs and adapter are kept as they are.
            if (resultListDoormanLog.HasValue)
            {
                _logs = resultListDoormanLog.Right;
                _eventsListView.Adapter = new EventArrayAdapter(Activity, _logs);
            }
        }

        /*
         * Reset on current
         */
        protected override void Reset()
        {
            // With no successful reload yet, an empty sequence gives the adapter a list with no
            // rows.
            if (_logs == null)
            {
                _logs = Enumerable.Empty<DoormanLog>();
            }

            _eventsListView.Adapter = new EventArrayAdapter(Activity, _logs);
        }

        /*
         * Adapter with event rows
         */
        private sealed class EventArrayAdapter : ArrayAdapter<DoormanLog>
        {
            /*
             * Context
             */
            private readonly Context _context;
            private readonly IEnumerable<DoormanLog> _values;


            /// <summary>
            /// The base adapter gets a list copy of the logs, while _values keeps the sequence
            /// itself for GetView to read by position.
            /// </summary>
            public EventArrayAdapter(Context context, IEnumerable<DoormanLog> values) : base(context, Resource.Layout.Passage_Fragment_Events_EventView, values.ToList())
            {
                _context = context;
                _values = values;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                //
                // Create view.
                var inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
                // A new row is inflated on every call, and convertView is ignored.
                var rowView = inflater.Inflate(Resource.Layout.Passage_Fragment_Events_EventView, parent, false);

                // Get log.
                var log = _values.ElementAt(position);

                // Each log fills four fixed parts of the row, with the icon and the time text
                // coming from helper methods on the log.
                rowView.FindViewById<TextView>(Resource.Id.Passage_Fragment_Events_EventView_DescriptionTextView).Text = log.EventTypeDescription;
                rowView.FindViewById<TextView>(Resource.Id.Passage_Fragment_Events_EventView_UserTextView).Text = log.PerformedBy;
                rowView.FindViewById<ImageView>(Resource.Id.Passage_Fragment_Events_EventView_ImageView).SetImageResource(log.GetIconId());
                rowView.FindViewById<TextView>(Resource.Id.Passage_Fragment_Events_EventView_TimeTextView).Text = log.GetTime();

                return rowView;
            }
        }
    }
}
