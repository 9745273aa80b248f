/*
 * Full login screen. It prefills server, username and pin code from the context, clears the
 * password on every resume, and logs in through the API when the button is clicked. A login that
 * grants at least one module returns to the previous activity or opens the Passage lock screen; a
 * login that grants none shows a permission-denied message.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Java.Interop;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Model;
using Ralsaza.Client.Android.Views;

namespace Ralsaza.Client.Android.Activities
{
	[Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	public sealed class LoginActivity : BaseActivity
	{
		private LoginView _viewLogin;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Client.Android.Resource.Layout.Login);
			_viewLogin = FindViewById<LoginView>(Resource.Id.dummycontentLoginView);

			if (!string.IsNullOrEmpty(Context.Server))
			{
				_viewLogin.Server = Context.Server;
			}

			if (!string.IsNullOrEmpty(Context.Username))
			{
				_viewLogin.Username = Context.Username;
			}

			_viewLogin.Pincode = Context.Pincode;
			_viewLogin.RequestFocus();
		}

		protected override void OnResume()
		{
			base.OnResume();
			_viewLogin.Password = string.Empty;
		}

		/// <summary>
		/// Export makes the method callable from Java by name, for example from a layout click
		/// attribute.
		/// </summary>
		[Export]
		public async void OnLoginClick(View view)
		{
			var credentials = new Credentials(_viewLogin.Server, _viewLogin.Username, _viewLogin.Password, _viewLogin.Pincode);
			var result = await Api.LoginAsync(credentials);

			// When the result has no value, nothing more happens here. Right holds the logged-in
			// account's data.
			if (result.HasValue)
			{
				if (result.Right.Modules.Any())
				{
					ReturnToPreviousActivity();
				}
				else
				{
					Show(new Message(MessageType.Error, Strings.PermissionDenied_Title, Strings.PermissionDenied_Body));
				}
			}
		}
	}
}
