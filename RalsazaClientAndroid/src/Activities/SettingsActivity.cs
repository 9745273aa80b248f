/*
 * Shows the user settings as tabbed pages under a menu action bar; SettingsPagerAdapter currently
 * builds one page. Swiping is disabled on the pager, so tabs change only through the indicator.
 * OnPause saves the module and the selected tab index in the default shared preferences, and
 * OnResume restores both, so the last tab reopens. The adapter is attached in PrepareActivity, not
 * in OnCreate.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Tabs.Usersettings;
using Ralsaza.Client.Android.Widgets;
using Fragment = Android.Support.V4.App.Fragment;

namespace Ralsaza.Client.Android.Activities
{
    [Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    sealed class SettingsActivity : BaseActivityWithMenuButton
	{
	    /// <summary>
	    /// Shared-preferences key that holds the selected tab index across pauses.
	    /// </summary>
	    private const string PREF_KEY_CURRENT_TAB = "settings_current_tab";

		private CustomViewPager _pager;
		private TabPageIndicator _indicator;

        protected override DoormanActionBar.Data ActionBarData
        {
            get
            {
                return DoormanActionBar.Data.Backward(Resource.Drawable.menu, OpenMenu);
            }
        }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			Initialize(Resource.Layout.usersettings);

            _pager = FindViewById<CustomViewPager>(Resource.Id.pager);
            _pager.IsPagingEnabled = false;
			_indicator = FindViewById<TabPageIndicator>(Resource.Id.indicator);
		}

        protected override void PrepareActivity()
        {
            _pager.Adapter = new SettingsPagerAdapter(this);
            _indicator.SetViewPager(_pager);
        }

		protected override void OnPause()
		{
            base.OnPause();

            StoreModule<SettingsActivity>();

		    // Commit writes synchronously and returns only once the index is stored.
		    PreferenceManager.GetDefaultSharedPreferences(this).Edit()
		        .PutInt(PREF_KEY_CURRENT_TAB, _indicator.CurrentItem)
		        .Commit();
		}

		protected override void OnResume()
		{
			base.OnResume();

            RestoreModule<SettingsActivity>();

		    // Falls back to tab 0 when nothing has been saved yet.
		    _indicator.CurrentItem = PreferenceManager.GetDefaultSharedPreferences(this).GetInt(PREF_KEY_CURRENT_TAB, 0);
		}
		
        /// <summary>
        /// Maps tab positions to a title and a fragment. Each new fragment gets the activity's
        /// module name as an argument under Intents.MODULE_NAME.
        /// </summary>
        private sealed class SettingsPagerAdapter : FragmentPagerAdapter
        {
            /// <summary>
            /// Must match the cases in GetHeader and GetFragment, where position 0 is the only one
            /// with content.
            /// </summary>
            private const int PAGE_COUNT = 1;
            private readonly Base.ModuleActivity _activity;

            public SettingsPagerAdapter(Base.ModuleActivity activity)
                : base(activity.SupportFragmentManager)
            {
                _activity = activity;
            }

            public override int Count
            {
                get { return PAGE_COUNT; }
            }

			public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
			{
			    return new Java.Lang.String(GetHeader(position));
			}

			public override Fragment GetItem(int position)
			{
                var fragment = GetFragment(position);
                // A position without a fragment gets no arguments and returns null.
                if (fragment != null)
                {
                    var bundle = new Bundle();
                    bundle.PutString(Intents.MODULE_NAME, _activity.Module.Name);
                    fragment.Arguments = bundle;
                }
			    return fragment;
			}

		    private static string GetHeader(int position)
			{
				switch(position)
				{
					case 0:
                        return AccountStrings.MySettings;
					default:
                        return String.Empty;
				}
			}

            private static Fragment GetFragment(int position)
			{
				switch (position)
				{
					case 0:
					    return new TabMySettings();
				    default:
					    return null;
				}
			}
		}
	}
}
