/*
 * Lists helpline numbers fetched from the v0 API as buttons and places a phone call to the chosen
 * number after confirmation. OnCreate sets the info text in a light font and hides the helpline
 * section, the credentials layout and the create-code button. PrepareActivity, which the base runs
 * on each resume with an active login, rebuilds the buttons and shows the section only when the
 * list is non-empty. A dictionary maps each button to its number, so one shared click handler can
 * find the number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Widgets;
using ModelV0 = Ralsaza.Client.ApiV0.Model.Passage;

namespace Ralsaza.Client.Android.Activities.Passage.ApiV0
{
    [Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	internal sealed class JournumbersActivity : BaseActivityWithActionBar
	{
		/// <summary>
		/// Keys are button instances. The dictionary is cleared along with the views on each
		/// rebuild.
		/// </summary>
		private Dictionary<Button, string> _helplineNumbers = new Dictionary<Button, string>();

		protected override DoormanActionBar.Data ActionBarData
		{
			get
			{
                // The back icon cancels the result and finishes this activity.
                return DoormanActionBar.Data.Backward(Resource.Drawable.icon_back, OnBack);
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Initialize(Resource.Layout.Journumbers);
			FindViewById<TextView>(Resource.Id.TextViewJournumbers).Text = PassageStrings.HelplineInfo;
			Typeface lightTypeface = Typeface.CreateFromAsset(Assets, "fonts/OpenSans-Light.ttf");
			FindViewById<TextView>(Resource.Id.TextViewJournumbers).SetTypeface(lightTypeface, TypefaceStyle.Normal);

			FindViewById<LinearLayout>(Resource.Id.LayoutHelpline).Visibility = ViewStates.Gone;
			FindViewById<RelativeLayout>(Resource.Id.LayoutCredentials).Visibility = ViewStates.Gone;
			FindViewById<Button>(Resource.Id.ButtonCreateCode).Visibility = ViewStates.Gone;
		}

		protected override async void PrepareActivity()
		{
			var result = await Api.GetJournumbersV0Async();

			// On a failed fetch, the helpline section and its buttons stay as they were.
			if (result.HasValue)
			{
				var hasJourList = result.Right.Any();
				FindViewById<LinearLayout>(Resource.Id.LayoutHelpline).Visibility = hasJourList ? ViewStates.Visible : ViewStates.Gone;
				var layout = FindViewById<LinearLayout>(Resource.Id.LayoutHelplineNumbers);
				// Clearing both the views and the map keeps a repeated resume from adding the
				// buttons twice.
				layout.RemoveAllViews();
				_helplineNumbers.Clear();

				foreach (var jour in result.Right)
				{
					// Inflating with a root attaches the row to layout, so the new button is the
					// last child. After two numbers, ChildCount is 2 and the new button sits at
					// index 1. The cast assumes the row layout's root is a Button.
					LayoutInflater.Inflate(Resource.Layout.HelplineNumber, layout);
					var button = (Button)layout.GetChildAt(layout.ChildCount - 1);
					button.Text = jour.Name;
					button.Click += OnHelplineNumberClicked;
					// Each button is new, so Add never meets a duplicate key.
					_helplineNumbers.Add(button, jour.Number);
				}
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			StoreModule<JournumbersActivity>();
		}

		protected override void OnResume()
		{
			base.OnResume();
			RestoreModule<JournumbersActivity>();
		}

		private void OnBack()
		{
			SetResult(Result.Canceled);
			Finish();
		}

		private void OnCreateCode()
		{
			StartActivity(typeof(ApiV1.Keys.KeyDetailsActivity));
		}

		private void OnHelplineNumberClicked(object sender, EventArgs e)
		{
			try
			{
				var button = sender as Button;
				string number = null;

				// The confirmation dialog opens only for buttons created by PrepareActivity.
				if (button != null && _helplineNumbers.TryGetValue(button, out number))
				{
					var dialog = new Dialogs.ConfirmCallDialog(number, OnCall);
					dialog.Show(SupportFragmentManager, typeof(Dialogs.ConfirmCallDialog).Name);
				}
			}
			catch (Exception ex)
			{
				// Any failure while opening the dialog is shown as a warning, with the exception
				// text as its body.
				Show(new Message(MessageType.Warning, Strings.CannotActivatePhone, ex.Message));
			}
		}

		private void OnCall(string number)
		{
			var intent = new Intent(Intent.ActionCall);
			// ActionCall with a "tel:" URI starts the call directly instead of opening the dialer,
			// which needs the call-phone permission.
			intent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
			StartActivity(intent);
		}
	}
}
