/*
 * Shows the V0 lock state as a LockView picture and a LockButtonView status. Reload switches the
 * picture to updating, fetches the status and draws it through OnLockstatusSucceeded. Reset
 * redraws from the cached status without a request. The button view's three events are wired in
 * OnCreateView: reading the door status reloads, locking calls the lock API and updates both
 * views, and the journumbers event opens another activity.
 */
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Ralsaza.Client.Android.Activities.Passage.ApiV0;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.ApiV0.Model.Passage;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV0
{
    internal sealed class TabStart : TabPassageBase
    {
        /*
         * Data
         */
        protected override Widgets.DoormanActionBar.Data ActionBarData =>
            Widgets.DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.doormanActionBarMenu, OpenMenu, Resource.Drawable.doormanActionBarReload, Reload);

        /// <summary>
        /// The last status from a successful fetch, also updated after each lock attempt. It is
        /// null after a failed reload, and then Reset draws nothing.
        /// </summary>
        private Lockstatus _lockstatus;

        /*
         * Views
         */
        private LockView _lockView;
        private LockButtonView _lockButtonView;

        /*
         * Overrides
         */
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Passage_Fragment_Home, container, false);

            _lockView = view.FindViewById<LockView>(Resource.Id.Passage_Fragment_Lock_LockView);
            _lockButtonView = view.FindViewById<LockButtonView>(Resource.Id.Passage_Fragment_Lock_LockButtonView);

            _lockButtonView.ReadDoorstatus += OnReadDoorstatus;
            _lockButtonView.TryLockDoor += OnLockDoor;
            _lockButtonView.ShowJournumbers += OnShowJournumbers;

            var displayMetrics = new DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            _lockButtonView.DisplayMetrics = displayMetrics;

            return view;
        }

        /*
         * Reload
         */
        protected override async void Reload()
        {
            //
            // Reload.
            base.Reload();
            // This is set before the await, so the picture shows updating while the request is
            // running.
            _lockView.ToUpdating();

            //
            // Update lock status.
            var resultLockstatus = await Api.GetLockstatusAsync();
            if (resultLockstatus.HasValue)
            {
                OnLockstatusSucceeded(resultLockstatus.Right);
            }
            else
            {
                // Cleared so Reset cannot redraw an outdated state; the views keep what they
                // currently show.
                _lockstatus = null;
            }
        }

        /*
         * Reset on current
         */
        protected override void Reset()
        {
            if (_lockstatus != null)
            {
                OnLockstatusSucceeded(_lockstatus);
            }
        }

        /*
         * Events
         */
        private void OnReadDoorstatus(object sender, System.EventArgs e)
        {
            Reload();
        }

        private void OnLockstatusSucceeded(Lockstatus lockstatus)
        {
            //
            // Set.
            _lockstatus = lockstatus;

            //
            // Battery indicator will stay off.
            _lockView.ShowBatteryIndicator = false;
            // An open door is shown as opened whatever IsLocked says; only a closed door is shown
            // as locked or unlocked. For example, IsClosed false with IsLocked true gives
            // DoorIsOpened.
            if (!lockstatus.IsClosed)
            {
                _lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsOpened;
                _lockView.ToOpened();
            }
            else if (lockstatus.IsLocked)
            {
                _lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsLocked;
                _lockView.ToLocked();
            }
            else
            {
                _lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsUnlocked;
                _lockView.ToUnlocked();
            }
        }

        private async void OnLockDoor(object sender, System.EventArgs e)
        {
            var resultLock = await Api.LockAsync();
            // On success the button shows locked and the picture plays the locking step rather
            // than jumping to locked.
            if (resultLock.HasValue)
            {
                //
                // Visualization.
                _lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsLocked;

                //
                // Save.
                if (_lockstatus != null)
                {
                    // If no status is cached, for example after a failed reload, only the views
                    // change.
                    _lockstatus.IsLocked = true;
                }

                //
                // Animation.
                _lockView.ToLocking();
            }
            else
            {
                //
                // Save.
                if (_lockstatus != null)
                {
                    // A failed lock marks the cached status unlocked, and both views show unlocked
                    // even if the door was shown as opened before.
                    _lockstatus.IsLocked = false;
                }

                //
                // Animation.
                _lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsUnlocked;
                _lockView.ToUnlocked();
            }
        }

        private void OnShowJournumbers(object sender, System.EventArgs e)
        {
            //
            // Start activity.
            StartActivity(new global::Android.Content.Intent(Activity, typeof(JournumbersActivity)));
        }
    }
}
