/*
 * Base for passage tabs that puts each tab's own action bar buttons on the hosting LockActivity.
 * Reload pushes ActionBarData to the activity through OnSelected, and OpenMenu forwards to the
 * activity's menu.
 */
using Ralsaza.Client.Android.Activities.Passage.ApiV1;
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV1
{
    internal abstract class TabPassageBase : TabBase
    {
        /*
         * Data
         */
        protected abstract Widgets.DoormanActionBar.Data ActionBarData { get; }

        /*
         * Lock Activity
         */
        private LockActivity LockActivity
        {
            // The as cast gives null when the fragment has no activity or its activity is some
            // other type.
            get { return Activity as LockActivity; }
        }

        /*
         * Overrides
         */
        public void OnSelected(LockActivity activity)
        {
            activity.UpdateActionBar(ActionBarData);
        }

        /*
         * Reload
         */
        protected override void Reload()
        {
            OnSelected(LockActivity);
        }

        /*
         * Open the menu
         */
        protected void OpenMenu()
        {
            LockActivity.OpenMenu();
        }
    }
}
