/*
 * API 1 lock screen with the same tab layout as the API 0 screen, but with API 1 tab fragments and
 * its own layout. The pager holds a start tab, and for administrators also keys and events tabs.
 * Swiping is disabled, so the tab indicator drives selection and notifies the picked fragment
 * through OnSelected. On pause the module and the indicator's position are stored; on resume they
 * are read back, and the pager adapter is built the first time.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;

using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Widgets;
using Java.Lang;
using System;
using System.Collections.Generic;
using Android.Content;

using Ralsaza.Client.Android.Tabs.Passage.ApiV1;

using Fragment = Android.Support.V4.App.Fragment;

namespace Ralsaza.Client.Android.Activities.Passage.ApiV1
{
    [Activity(Label = nameof(Ralsaza), ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    internal sealed class LockActivity : BaseActivityWithMenuButton
    {
        /// <summary>
        /// Shared with the API 0 lock screen, so a tab chosen in one is restored in the other.
        /// </summary>
        private const string PREF_KEY_CURRENT_TAB = "singlelock_current_tab";

        private CustomViewPager _pager;
        private TabPageIndicator _indicator;

        /// <summary>
        /// Position of the pager itself, rather than the indicator position that OnPause stores.
        /// </summary>
        public int SelectedTab
        {
            get
            {
                return _pager.CurrentItem;
            }
        }

        #region Data

        protected override DoormanActionBar.Data ActionBarData
        {
            get
            {
                return DoormanActionBar.Data.Backward(Resource.Drawable.actionbar_menu, OpenMenu);
            }
        }

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Initialize(Resource.Layout.ActivityTabLock);

            _pager = FindViewById<CustomViewPager>(Resource.Id.view_tab_v2);
            // With swiping off, only the indicator changes tabs.
            _pager.IsPagingEnabled = false;

            _indicator = FindViewById<TabPageIndicator>(Resource.Id.indicator_v2);
            _indicator.TabSelected += OnTabSelected;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Runs after base.OnPause, together with saving the tab below.
            this.StoreModule<LockActivity>();

            // Commit writes synchronously before the activity leaves the foreground.
            PreferenceManager.GetDefaultSharedPreferences(this).Edit().PutInt(PREF_KEY_CURRENT_TAB, _indicator.CurrentItem).Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Restores the module whose Name GetItem later passes to each fragment.
            this.RestoreModule<LockActivity>();

            // Runs on the first resume only; the adapter and its fragment cache survive later
            // pauses.
            if(_pager.Adapter == null)
            {
                _pager.Adapter = new SampleFragmentPagerAdapter(this);
                _indicator.SetViewPager(_pager);
            }

            // When nothing was saved this gives 0, the start tab.
            _indicator.CurrentItem = PreferenceManager.GetDefaultSharedPreferences(this).GetInt(PREF_KEY_CURRENT_TAB, 0);
        }

        private void OnTabSelected(object sender, TabPageIndicator.TabSelectedEventArgs e)
        {
            // GetItem hands back the cached instance that the pager displays, so the notified
            // fragment is the visible one.
            var adapter = _pager.Adapter as SampleFragmentPagerAdapter;
            if(adapter != null)
            {
                (adapter.GetItem(e.Position) as TabPassageBase).OnSelected(this);
            }
        }

        private sealed class SampleFragmentPagerAdapter : FragmentPagerAdapter
        {
            #region Properties

            public override int Count
            {
                get
                {
                    // Evaluated each time the pager asks, so non-administrators see only the start
                    // tab and positions 1 and 2 never appear.
                    if(!_activity.Context.IsAdmin)
                    {
                        return 1;
                    }
                    return 3;
                }
            }

            #endregion

            #region Members

            private readonly ModuleActivity _activity;
            /// <summary>
            /// Keeps one fragment per position, so repeated GetItem calls and tab-selection
            /// callbacks share the same instance.
            /// </summary>
            private readonly IDictionary<int, Fragment> _fragmentCache;

            #endregion

            public SampleFragmentPagerAdapter(ModuleActivity activity) : base(activity.SupportFragmentManager)
            {
                _activity = activity;
                _fragmentCache = new Dictionary<int, Fragment>();
            }

            public override ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(GetHeader(position));
            }

            public override Fragment GetItem(int position)
            {
                Fragment fragment;
                // A missing position is created, given the module name under Intents.MODULE_NAME
                // and cached. Positions past 2 give null and are not cached.
                if(!_fragmentCache.TryGetValue(position, out fragment))
                {
                    fragment = GetFragment(position);
                    if(fragment != null)
                    {
                        var data = new Bundle();
                        data.PutString(Intents.MODULE_NAME, _activity.Module.Name);
                        fragment.Arguments = data;

                        _fragmentCache[position] = fragment;
                    }
                }
                return fragment;
            }

            private static Fragment GetFragment(int position)
            {
                switch(position)
                {
                    case 0:
                        return new TabStart();

                    case 1:
                        return new TabKeys();

                    case 2:
                        return new TabEvents();

                    default:
                        return null;
                }
            }

            /// <summary>
            /// Unknown positions get an empty title.
            /// </summary>
            private static string GetHeader(int position)
            {
                switch(position)
                {
                    case 0:
                        return PassageStrings.TitleStart;

                    case 1:
                        return PassageStrings.TitleKeys;

                    case 2:
                        return PassageStrings.TitleLogs;
                }
                return string.Empty;
            }
        }
    }
}
