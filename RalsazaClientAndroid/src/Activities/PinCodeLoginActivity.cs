/*
 * Launcher screen that unlocks the app with a pin code for a user who has logged in before.
 * OnResume decides the route first: a user who has never logged in goes to LoginActivity and this
 * screen finishes, and an active login that was not forcibly ended goes straight to
 * StartFirstModule. Otherwise the pin view raises PincodeEntered, which logs in through Api. On
 * success it clears the forced-logout flag and returns to the previous activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Activities.Passage;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client.Android.Activities
{
    [Activity(Label = "Ralsaza", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	sealed class PinCodeLoginActivity : BaseActivity
    {
        private PinCodeView _pinCode;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.pincode);

            FindViewById<TextView>(Resource.Id.label_pincode).Text = AccountStrings.Pincode;
            _pinCode = FindViewById<PinCodeView>(Resource.Id.pincode);
            _pinCode.PincodeEntered += OnPincodeEntered;
            var forgot = FindViewById<Button>(Resource.Id.btn_forgot_pincode);
            forgot.Text = AccountStrings.ForgotPincode;
            forgot.Click += OnForgotPincode;

            ShowKeyboard();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Clears any digits left from an earlier visit before the routing below.
            _pinCode.Clear();

            if (!Context.HasLoggedInBefore)
            {
                StartActivity(typeof(LoginActivity));
                Finish();
            }
            else if (Context.LoginIsActive && !Context.IsForcedLogout)
                StartFirstModule();
        }

		protected override void OnPause()
		{
			base.OnPause();
			Context.NotifyActivity();
		}

        private async void OnPincodeEntered(object sender, String pincode)
	    {
            // This handler is async void because it is an event handler. When the login yields no
            // account, nothing further happens here.
            var account = await Api.LoginAsync(pincode);
            if (account.HasValue)
            {
	            Context.IsForcedLogout = false;
                ReturnToPreviousActivity();
            }
	    }

        private void OnForgotPincode(object sender, EventArgs e)
	    {
	        Context.IsForcedLogout = false;
            // ClearTop removes the activities above an existing LoginActivity in the task instead
            // of stacking a new one on top.
            this.StartActivity(new Intent(this, typeof(LoginActivity)).SetFlags(ActivityFlags.ClearTop));
	    }

        private void ShowKeyboard()
        {
            Window.SetSoftInputMode(SoftInput.StateVisible);
        }
    }
}
