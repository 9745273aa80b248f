/*
 * Adds a DoormanActionBar filled from the subclass's ActionBarData, and a login check on every
 * resume that redirects to a PIN or full login screen. The PrepareActivity hook runs only when the
 * login is active. Initialize must run before UpdateActionBar, because Initialize is what finds
 * the bar.
 */
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Activities.Base
{
	public abstract class BaseActivityWithActionBar : ModuleActivity
	{
		private DoormanActionBar _actionBar;

		protected abstract DoormanActionBar.Data ActionBarData { get; }

		public void UpdateActionBar(DoormanActionBar.Data data)
		{
			_actionBar.Update(data);
		}

		protected override void OnResume()
		{
			base.OnResume();

			if (CheckLogin())
			{
				PrepareActivity();
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			Context.NotifyActivity();
		}

		protected virtual void Initialize(int id)
		{
			SetContentView(id);
			_actionBar = FindViewById<DoormanActionBar>(Resource.Id.ActionBar);
			_actionBar.Update(ActionBarData);
		}

		protected virtual void PrepareActivity()
		{
		}

		protected bool CheckLogin()
		{
			bool success = Context.LoginIsActive;

			// Returns false after redirecting. Users who have logged in before are flagged as
			// force-logged-out and sent to PIN login; all others are sent to the full login.
			if (!success)
			{
				if (Context.HasLoggedInBefore)
				{
					Context.IsForcedLogout = true;
					StartActivity(typeof(PinCodeLoginActivity));
				}
				else
				{
					StartActivity(typeof(LoginActivity));
				}
			}

			return success;
		}
	}
}
