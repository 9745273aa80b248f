/*
 * Shows the API 0 lock screen as tabs in a pager: one start tab for ordinary users, plus keys and
 * events tabs for administrators. Swiping is off, so tabs change only through the indicator, whose
 * selection event tells the chosen fragment that it is shown. The selected tab is saved to shared
 * preferences on pause and restored on resume, and the adapter is built on the first resume.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Fragment = Android.Support.V4.App.Fragment;

using Java.Lang;

using Ralsaza.Client.Android;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Tabs.Passage.ApiV0;
using Ralsaza.Client.Android.Widgets;


namespace Ralsaza.Client.Android.Activities.Passage.ApiV0
{
	[Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	sealed class LockActivity : BaseActivityWithMenuButton
	{
		/// <summary>
		/// Same key as the API 1 lock screen, so both screens share one saved tab.
		/// </summary>
		const string PREF_KEY_CURRENT_TAB = "singlelock_current_tab";

		CustomViewPager _pager;
		TabPageIndicator _indicator;

		protected override DoormanActionBar.Data ActionBarData
		{
			get
			{
				return DoormanActionBar.Data.Backward(
					Resource.Drawable.selector_btn_menu_small,
					OpenMenu
					);
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Initialize(Resource.Layout.Activity_Single_Lock);

			_pager = FindViewById<CustomViewPager>(Resource.Id.pPager);
			_pager.IsPagingEnabled = false;
			_indicator = FindViewById<TabPageIndicator>(Resource.Id.pIndicator);
			_indicator.TabSelected += OnTabSelected;
		}
		protected override void OnPause()
		{
			base.OnPause();

			this.StoreModule<LockActivity>();
			PreferenceManager
				.GetDefaultSharedPreferences(this)
				.Edit()
				.PutInt(PREF_KEY_CURRENT_TAB, _indicator.CurrentItem)
				.Commit();
		}
		protected override void OnResume()
		{
			base.OnResume();

			this.RestoreModule<LockActivity>();
			// Built once; later resumes reuse the adapter and its cached fragments.
			if (_pager.Adapter == null)
			{
				_pager.Adapter = new SampleFragmentPagerAdapter(this);
				_indicator.SetViewPager(_pager);
			}
			// The default of 0 selects the start tab when nothing was saved.
			_indicator.CurrentItem = PreferenceManager
				.GetDefaultSharedPreferences(this)
				.GetInt(PREF_KEY_CURRENT_TAB, 0);
		}

		void OnTabSelected(object sender, TabPageIndicator.TabSelectedEventArgs e)
		{
			// GetItem returns the cached fragment, so OnSelected reaches the same instance the
			// pager shows.
			var adapter = _pager.Adapter as SampleFragmentPagerAdapter;
			if (adapter != null)
			{
				(adapter.GetItem(e.Position) as TabPassageBase).OnSelected(this);
			}
		}

		sealed class SampleFragmentPagerAdapter : FragmentPagerAdapter
		{
			readonly ModuleActivity _activity;
			/// <summary>
			/// Holds one fragment per position, created on first request.
			/// </summary>
			readonly IDictionary<int, Fragment> _fragmentCache;

			public SampleFragmentPagerAdapter(ModuleActivity activity) : base(activity.SupportFragmentManager)
			{
				_activity = activity;
				_fragmentCache = new Dictionary<int, Fragment>();
			}
			public override int Count
			{
				get
				{
					// Read on each call, so the tab count follows the current account's role.
					if (!_activity.Context.IsAdmin)
					{
						return 1;
					}
					return 3;
				}
			}
			public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
			{
				return new Java.Lang.String(GetHeader(position));
			}
			public override Fragment GetItem(int position)
			{
				Fragment fragment = null;
				if (!_fragmentCache.TryGetValue(position, out fragment))
				{
					fragment = GetFragment(position);
					// Positions above 2 give null, which is neither cached nor given arguments.
					if (fragment != null)
					{
						var arguments = new Bundle();
						// Each tab learns which module it belongs to through its arguments.
						arguments.PutString(Intents.MODULE_NAME, _activity.Module.Name);
						fragment.Arguments = arguments;
						_fragmentCache[position] = fragment;
					}
				}
				return fragment;
			}

			static Fragment GetFragment(int position)
			{
				switch (position)
				{
				case 0: return new TabStart();
				case 1: return new TabKeys();
				case 2: return new TabEvents();
				default: return null;
				}
			}
			static string GetHeader(int position)
			{
				switch (position)
				{
				case 0: return PassageStrings.TitleStart;
				case 1: return PassageStrings.TitleKeys;
				case 2: return PassageStrings.TitleLogs;
				default: return string.Empty;
				}
			}
		}
	}
}
