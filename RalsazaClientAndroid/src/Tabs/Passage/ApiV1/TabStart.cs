/*
 * Shows the state of one lock from the V1 API. Reload fetches the statuses of all locks and draws
 * the first one that has a value. If none has a value it shows an error and clears the cache, and
 * it then refreshes the action bar if this tab is the selected one. Locking needs the cached
 * status for its Id; without one the host is asked to show a failure message. The journumbers
 * screen receives the lock Id when one is known, and an OK result from it reloads this tab.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Activities.Passage.ApiV1;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Services;
using Intent = Android.Content.Intent;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV1
{
	internal sealed class TabStart : TabPassageBase
	{
		/// <summary>
		/// This tab's index in LockActivity. It is compared with SelectedTab so that only the
		/// visible tab updates the action bar.
		/// </summary>
		private const int StartTab = 0;

		private Lockstatus _lockstatus;
		private LockView _lockView;
		private LockButtonView _lockButtonView;

		protected override DoormanActionBar.Data ActionBarData
		{
			get { return DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.Menu, OpenMenu, Resource.Drawable.Reload, Reload); }
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.tab_start, container, attachToRoot: false);

			_lockView = view.FindViewById<LockView>(Resource.Id.LockView);

			_lockButtonView = view.FindViewById<LockButtonView>(Resource.Id.LockButtonView);
			_lockButtonView.ReadDoorstatus += OnReadDoorstatus;
			_lockButtonView.TryLockDoor += OnLockDoor;
			_lockButtonView.ShowJournumbers += OnShowJournumbers;

			var displayMetrics = new DisplayMetrics();
			Activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			_lockButtonView.DisplayMetrics = displayMetrics;

			return view;
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Only an OK return from the journumbers screen reloads; any other result leaves the
			// state as it is.
			if (requestCode == RequestCodes.JOURNUMBERS_ACTIVITY && resultCode == (int) Result.Ok)
			{
				Reload();
			}
		}

		protected override async void Reload()
		{
			base.Reload();

			_lockView.ToUpdating();
			var maybeLockstatus = await Api.GetLocksAsync();

			if (maybeLockstatus.HasValue)
			{
				var lockstatuses = maybeLockstatus.Right;

				// The request can succeed while every single lock entry failed. For example, two
				// entries that both lack a value lead to the error message and a cleared cache.
				if (!lockstatuses.Any(v => v.HasValue))
				{
					((BaseActivity) Activity).Show(new Message(MessageType.Error, Strings.LockstatusCouldNotBeRetrieved,
						string.Empty));
					_lockstatus = null;
				}
				else
				{
					// Only the first lock with a value is shown; any later locks are ignored.
					OnLockstatusSucceeded(maybeLockstatus.Right.First(v => v.HasValue).Right);
				}
			}
			else
			{
				_lockstatus = null;
			}

			// This runs after every reload, whether it succeeded or not, but only when the host is
			// LockActivity and tab 0 is selected.
			var activity = Activity as LockActivity;
			if (activity != null && activity.SelectedTab == StartTab)
			{
				activity.UpdateActionBar(ActionBarData);
			}
		}

		protected override void Reset()
		{
			if (_lockstatus != null)
			{
				OnLockstatusSucceeded(_lockstatus);
			}
		}

		private void OnReadDoorstatus(object sender, EventArgs e)
		{
			Reload();
		}

		private void OnLockstatusSucceeded(Lockstatus lockstatus)
		{
			_lockstatus = lockstatus;

			// Unlike V0, the battery indicator follows the status, so it is shown only when
			// BatteryLevelIsCritical is true.
			_lockView.ShowBatteryIndicator = lockstatus.BatteryLevelIsCritical;

			// The order matters as in V0: a door that is not closed shows as opened whatever
			// IsLocked says.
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

		private async void OnLockDoor(object sender, EventArgs e)
		{
			// The lock request needs the Id of the lock that is shown. A null cache means the last
			// reload failed or found no lock with a value.
			if (_lockstatus != null)
			{
				var maybeLockResponse = await Api.LockAsync(_lockstatus.Id);

				// The cache follows the outcome, so a later Reset draws locked after success and
				// unlocked after failure.
				_lockstatus.IsLocked = maybeLockResponse.HasValue;

				if (maybeLockResponse.HasValue)
				{
					_lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsLocked;
					_lockView.ToLocking();
				}
				else
				{
					_lockButtonView.Status = LockButtonView.LockButtonStatus.DoorIsUnlocked;
					_lockView.ToUnlocked();
				}
			}
			else
			{
				// Only a host that implements INavigator can show the message; with any other host
				// the tap does nothing.
				if (Activity is INavigator)
				{
					(Activity as INavigator).Show(new Message(MessageType.Failure, PassageStrings.LockingImpossible,
						PassageStrings.NoLockApplicableForLocking));
				}
			}
		}

		private void OnShowJournumbers(object sender, EventArgs e)
		{
			var intent = new Intent(Activity, typeof (JournumbersActivity));
			// Without a cached status the journumbers screen starts with no lock Id extra.
			if (_lockstatus != null)
			{
				intent.PutExtra(Intents.JOURNUMBER_LOCKID, _lockstatus.Id);
			}
			// Started for a result so that an OK return reloads this tab through OnActivityResult.
			StartActivityForResult(intent, RequestCodes.JOURNUMBERS_ACTIVITY);
		}
	}
}
