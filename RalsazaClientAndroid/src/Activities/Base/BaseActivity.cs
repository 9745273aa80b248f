/*
 * Base for the app's activities. It supplies a lazily created app context and API client, a
 * counted loading indicator shown as a progress dialog fragment, error dialogs posted through a
 * handler, and navigation to the first "Passage" module's lock screen, chosen by the account's API
 * version. The foreground flag and fragment manager are static, so all activity instances share
 * them: OnResume points them at the resuming activity, OnPause marks the app as in background, and
 * dialogs are shown only while not in background. Every IsLoading = true must be paired with a
 * false so the counter can return to zero.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Widget;
using Ralsaza.Client.Android.Dialogs;
using Ralsaza.Client.Model;

namespace Ralsaza.Client.Android.Activities.Base
{
	public abstract class BaseActivity : FragmentActivity, INavigator
	{
		/// <summary>
		/// A Handler created without a looper binds to the thread that constructs the activity, so
		/// posted work runs there.
		/// </summary>
		private readonly Handler _handler = new Handler();
		private static FragmentManager _fm;
		private static bool _isOnBackground;
		private bool _isPaused;
		private IContext _context;
		private RalsazaApi _api;
		/// <summary>
		/// Number of loads currently marked as running through IsLoading.
		/// </summary>
		private int _loadingInstances;

		public bool IsLoading
		{
			get
			{
				return _loadingInstances > 0;
			}
			// Only the edge transitions touch the dialog. For example, two overlapping loads go
			// true, true (count 2, one dialog), then false (count 1, still shown), then false
			// (count 0, hidden).
			set
			{
				if (value)
				{
					if (++_loadingInstances == 1)
					{
						ShowProgressbar();
					}
				}
				else
				{
					if (--_loadingInstances == 0)
					{
						HideProgressbar();
					}
				}
			}
		}

		public IContext Context
		{
			get
			{
				return _context ?? (_context = new AppContext(this));
			}
		}

		public RalsazaApi Api
		{
			get
			{
				return _api ?? (_api = new RalsazaApi(Context));
			}
		}

		public void StartActivityWithModule(Type activityType, string moduleName)
		{
			var intent = new Intent(this, activityType).PutExtra(Intents.MODULE_NAME, moduleName);
			StartActivity(intent);
		}

		public void Show(Message message)
		{
			// The background check runs when the post executes, not when Show is called.
			_handler.Post(delegate
			{
				if (!_isOnBackground)
				{
					var dialog = new ErrorMessageDialog(message);
					dialog.Show(_fm, "error_message_dialog");
				}
			});
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetTheme(Resource.Style.Theme_Custom);
			RequestWindowFeature(global::Android.Views.WindowFeatures.NoTitle);
		}

		protected override void OnResume()
		{
			base.OnResume();
			_isOnBackground = false;
			_isPaused = false;
			_fm = SupportFragmentManager;
			// A load that is still running gets its progress dialog back here, because it may not
			// have been shown while the app was in background.
			if (IsLoading)
			{
				ShowProgressbar();
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			_isOnBackground = true;
			_isPaused = true;
		}

		protected void StartFirstModule()
		{
			// Only the first module of type "Passage" is used. ApiVersion 0 picks the ApiV0 lock
			// screen and any other value picks ApiV1. This activity then finishes; without such a
			// module, nothing happens.
			foreach (var module in Context.Modules)
			{
				if (module.Type == "Passage")
				{
                    if (Context.Account.ApiVersion == 0)
                    {
                        StartActivityWithModule(typeof(Activities.Passage.ApiV0.LockActivity), module.Name);
                    }
                    else
                    {
                        StartActivityWithModule(typeof(Activities.Passage.ApiV1.LockActivity), module.Name);
                    }
					Finish();
					break;
				}
			}
		}

		protected void ReturnToPreviousActivity()
		{
			// An activity that has a parent simply finishes. Otherwise the Passage lock screen is
			// started and this activity is not finished.
			if (Parent != null)
			{
				Finish();
			}
			else
			{
				foreach (var module in Context.Modules)
				{
					if (module.Type.Equals("Passage"))
					{
						if (Context.Account.ApiVersion == 0)
						{
							StartActivityWithModule(typeof(Activities.Passage.ApiV0.LockActivity), module.Name);
						}
						else
						{
							StartActivityWithModule(typeof(Activities.Passage.ApiV1.LockActivity), module.Name);
						}
						break;
					}
				}
			}
		}

		protected void Dismiss(Type dialogFragmentType)
		{
			// The lookup uses the type's simple name, so it only finds dialogs that were shown
			// with that tag.
			var fragment = SupportFragmentManager.FindFragmentByTag(dialogFragmentType.Name) as DialogFragment;

			if (fragment != null)
			{
				fragment.Dismiss();
			}
		}

		private static long ConvertMinutesToMilli(long minutes)
		{
			return minutes * 60 * 1000;
		}

		private void ShowProgressbar()
		{
			// The flag is static while _isPaused is per instance. A running, unpaused activity
			// that sees the background flag takes it back and uses its own fragment manager.
			if (_isOnBackground && !_isPaused)
			{
				_isOnBackground = false;
				_fm = SupportFragmentManager;
			}

			if (!_isOnBackground)
			{
				var tx = _fm.BeginTransaction();
				var progressbar = _fm.FindFragmentByTag(typeof(ProgressBarDialog).Name);

				// The tag lookup keeps at most one progress dialog on screen.
				if (progressbar == null)
				{
					new ProgressBarDialog().Show(_fm, typeof(ProgressBarDialog).Name);
				}

				tx.Commit();
			}
		}

		private void HideProgressbar()
		{
			if (!_isOnBackground)
			{
				var tx = _fm.BeginTransaction();
				var progressbar = _fm.FindFragmentByTag(typeof(ProgressBarDialog).Name) as DialogFragment;

				if (progressbar != null)
				{
					progressbar.Dismiss();
				}

				tx.Commit();
			}
		}
	}
}
