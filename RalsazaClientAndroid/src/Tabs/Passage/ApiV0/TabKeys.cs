/*
 * Lists the V0 keys, each with its name, a status image and a button that activates or deactivates
 * it. Reload fetches the keys and replaces the adapter. Reset redraws from the cached list, or
 * from an empty one, without a network call. A button tap sends the matching request to the
 * server, and on success the whole list is reloaded so the rows show the server's new state. The
 * list view is found in OnCreateView, which must have run before Reload or Reset use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Passage.ApiV0;
using Ralsaza.Client.ApiV0.Model.Passage;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV0
{
    internal sealed class TabKeys : TabPassageBase
    {
        /*
         * Data
         */
        protected override Widgets.DoormanActionBar.Data ActionBarData =>
            Widgets.DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.doormanActionBarMenu, OpenMenu, Resource.Drawable.doormanActionBarReload, Reload);

        /// <summary>
        /// Holds the last successful fetch so Reset can redraw without a request. A failed fetch
        /// leaves it unchanged.
        /// </summary>
        private IEnumerable<KeyInLock> _keys;

        /*
         * Views
         */
        private ListView _listViewKeys;

        /*
         * Inits
         */
        public TabKeys()
        {
            /*
             * Ok.
             */
        }

        /*
         * Overrides
         */
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.Passage_Fragment_Keys, container, false);

            _listViewKeys = view.FindViewById<ListView>(Resource.Id.Passage_Fragment_Keys_ListView);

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
            // Reload keys.
            var resultListKeyInLock = await Api.GetKeysV0Async();
            // When the fetch fails nothing changes here: the previous keys and adapter stay on
            // screen.
            if (resultListKeyInLock.HasValue)
            {
                _keys = resultListKeyInLock.Right;
                _listViewKeys.Adapter = new KeysArrayAdapter(Activity, _keys, OnActivateOrDeactivate);
            }
        }

        /*
         * Reset on current
         */
        protected override void Reset()
        {
            if (_keys == null)
            {
                // Before the first successful Reload this field is null. The adapter constructor
                // calls ToList on it, which would throw on null, so an empty sequence is put in
                // its place.
                _keys = Enumerable.Empty<KeyInLock>();
            }

            _listViewKeys.Adapter = new KeysArrayAdapter(Activity, _keys, OnActivateOrDeactivate);
        }

        /*
         * Events
         */
        private async void OnActivateOrDeactivate(KeyInLock key)
        {
            //
            // Activate or deactivate key depending
            // on the key.
            var result = key.IsActivated
                    ? await Api.DeactivateAsync(key)
                    : await Api.ActivateAsync(key);
            if (result.HasValue)
            {
                // After a successful change the list is fetched again rather than flipping
                // IsActivated locally. A failure leaves the row as it was.
                Reload();
            }
        }

        /*
         * Adapter with key images
         */
        private sealed class KeysArrayAdapter : ArrayAdapter<KeyInLock>
        {
            /*
             * Fields
             */
            private readonly IEnumerable<KeyInLock> _values;
            /// <summary>
            /// Called with the row's key when its button is tapped; TabKeys passes
            /// OnActivateOrDeactivate.
            /// </summary>
            private readonly Action<KeyInLock> _activateOrDeactivateAction;

            /// <summary>
            /// The base class gets a copy made by ToList, which gives it the item count, while
            /// GetView reads from _values. Both describe the same sequence.
            /// </summary>
            public KeysArrayAdapter(Context context, IEnumerable<KeyInLock> values, Action<KeyInLock> activateOrDeactivateAction) : base(context, Resource.Layout.Passage_Fragment_Keys_KeyView1, values.ToList())
            {
                _values = values;
                _activateOrDeactivateAction = activateOrDeactivateAction;
            }

            /// <summary>
            /// convertView is ignored and a new row is inflated on every call. Each button
            /// therefore carries exactly one Click handler, the one added below.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                //
                // Get key.
                var key = _values.ElementAt(position);

                //
                // Create view.
                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                var rowView = inflater.Inflate(Resource.Layout.Passage_Fragment_Keys_KeyView1, parent, false);

                // Set name text.
                var textView = rowView.FindViewById<TextView>(Resource.Id.Keys_Fragment_Key_TextView);
                textView.Text = key.Name;

                // Set image view.
                var imageView = rowView.FindViewById<ImageView>(Resource.Id.Passage_Fragment_Keys_KeyView_ImageView);
                imageView.SetImageResource(key.GetImageId());

                // Active or deactivate button
                var activateOrDeactivateButton = rowView.FindViewById<Button>(Resource.Id.Passage_Fragment_Keys_KeyView_ActivateButton);
                // The caption names the action a tap will perform, so an activated key shows
                // Deactivate.
                activateOrDeactivateButton.Text = key.IsActivated ? PassageStrings.Deactivate : PassageStrings.Activate;
                // The delegate captures this row's key, so a tap acts on the key shown in that
                // row.
                activateOrDeactivateButton.Click += delegate { _activateOrDeactivateAction(key); };

                return rowView;
            }
        }
    }
}
