/*
 * Base class for passage tabs. Each tab supplies its own action bar buttons, and reloading the tab
 * pushes them to the hosting LockActivity.
 */
using Ralsaza.Client.Android.Activities.Passage.ApiV0;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.Model;
using global::Android.Views;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV0
{
    abstract class TabPassageBase : TabBase
    {
        protected abstract DoormanActionBar.Data ActionBarData { get; }

        /// <summary>
        /// This is null when the host activity is not a LockActivity.
        /// </summary>
        LockActivity LockActivity
        {
            get { return Activity as LockActivity; }
        }

        public void OnSelected(LockActivity activity)
        {
            activity.UpdateActionBar(ActionBarData);
        }

        protected override void Reload()
        {
            OnSelected(LockActivity);
        }

        protected void OpenMenu()
        {
            LockActivity.OpenMenu();
        }
    }
}
