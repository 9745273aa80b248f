/*
 * Shows the unlock and helpline screen for one lock. OnCreate sets the texts and fonts, hides the
 * helpline section, shows the new-code area only to admins and reads the lock id from the intent.
 * PrepareActivity fetches the helpline numbers and builds one button per number, recording each
 * button's number in a dictionary. Tapping a button looks up its number and opens a confirmation
 * dialog, whose callback places the call. Unlocking sends the lock id to the API and closes the
 * screen with Ok when the response has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Intent = Android.Content.Intent;
using Uri = Android.Net.Uri;

using Java.Interop;

using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Activities.Passage.ApiV1.Keys;
using Ralsaza.Client.Android.Dialogs;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.Model;


namespace Ralsaza.Client.Android.Activities.Passage.ApiV1
{
	[Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	sealed class JournumbersActivity : BaseActivityWithActionBar
	{
		/// <summary>
		/// Instruction key that is marked as shown once this activity finishes.
		/// </summary>
		const string HELPINFO = "journumbers";

		/// <summary>
		/// Read from the intent in OnCreate, and 0 if the extra is missing; OnUnlockClick sends it
		/// to the API.
		/// </summary>
		int _lockId;
		/// <summary>
		/// Links each inflated helpline button to its phone number; PrepareActivity rebuilds it and
		/// OnHelplineNumberClicked reads it.
		/// </summary>
		Dictionary<Button, string> _helplineNumbers = new Dictionary<Button, string>();

		protected override DoormanActionBar.Data ActionBarData
		{
			get
			{
				// Admins get a second action bar button, which opens KeyDetailsActivity to create
				// a code.
				if (Context.IsAdmin)
				{
					return DoormanActionBar.Data.BackwardAndForward(
						Resource.Drawable.selector_btn_back,
						OnBack,
						Resource.Drawable.selector_btn_new,
						OnCreateCode
						);
				}
				return DoormanActionBar.Data.Backward(
					Resource.Drawable.selector_btn_back,
					OnBack
					);
			}
		}

		[Export]
		public async void OnUnlockClick(View view)
		{
			var response = await Api.UnlockAsync(_lockId);
			// With no value the screen stays open; only a successful response reports Ok and
			// closes it.
			if (response.HasValue)
			{
				SetResult(Result.Ok);
				Finish();
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Initialize(Resource.Layout.Activity_Passage_Journumbers);

			FindViewById<Button>(Resource.Id.bUnlock).Text = PassageStrings.Unlock;

			FindViewById<TextView>(Resource.Id.tvHelplineInfo).Text = PassageStrings.HelplineInfo;
			var font = Typeface.CreateFromAsset(Assets, string.Format("fonts/{0}", "OpenSans-Light.ttf"));
			FindViewById<TextView>(Resource.Id.tvHelplineInfo).SetTypeface(font, TypefaceStyle.Normal);
			// Stays hidden until PrepareActivity receives at least one number.
			FindViewById<LinearLayout>(Resource.Id.llHelplineNumbers).Visibility = ViewStates.Gone;

			if (Context.IsAdmin)
			{
				FindViewById<TextView>(Resource.Id.tvCreateCodeInfo).SetTypeface(font, TypefaceStyle.Normal);
				FindViewById<TextView>(Resource.Id.tvCreateCodeInfo).Text = PassageStrings.NewCodeInfo;
			}
			else
			{
				FindViewById<RelativeLayout>(Resource.Id.rlCreateCode).Visibility = ViewStates.Gone;
			}

			_lockId = Intent.GetIntExtra(Intents.JOURNUMBER_LOCKID, 0);
		}
		protected override async void PrepareActivity()
		{
			var response = await Api.GetJournumbersAsync();
			if (response.HasValue)
			{
				FindViewById<LinearLayout>(Resource.Id.llHelplineNumbers)
					.Visibility = response.Right.Any() ? ViewStates.Visible : ViewStates.Gone;

				var ll = FindViewById<LinearLayout>(Resource.Id.llHelplineNumberList);
				// Clearing the views and the dictionary together keeps a repeated run from adding
				// duplicate buttons or stale entries.
				ll.RemoveAllViews();
				_helplineNumbers.Clear();
				foreach (var number in response.Right)
				{
					// Inflate with a root attaches the new view to ll and returns ll, so the new
					// button is read back as the last child; the cast throws if the layout's root
					// is not a Button.
					LayoutInflater.Inflate(Resource.Layout.Instance_Helpline_Number, ll);
					var button = (Button)ll.GetChildAt(ll.ChildCount - 1);
					button.Text = number.Name;
					button.Click += OnHelplineNumberClicked;

					_helplineNumbers.Add(button, number.Number);
				}
			}
		}
		protected override void OnPause()
		{
			base.OnPause();

			this.StoreModule<JournumbersActivity>();
			// Instructions count as shown only when the activity is really finishing, not on a
			// temporary pause.
			if (IsFinishing)
			{
				Context.HasShownInstructionsFor(HELPINFO, true);
			}
		}
		protected override void OnResume()
		{
			base.OnResume();

			this.RestoreModule<JournumbersActivity>();
		}

		void OnBack()
		{
			SetResult(Result.Canceled);
			Finish();
		}
		void OnCreateCode()
		{
			StartActivity(typeof(KeyDetailsActivity));
		}

		void OnHelplineNumberClicked(object sender, EventArgs e)
		{
			try
			{
				var button = sender as Button;
				var number = string.Empty;
				// Senders that are not buttons or not in the dictionary are ignored.
				if (button != null && _helplineNumbers.TryGetValue(button, out number))
				{
					var dialog = new ConfirmCallDialog(number, OnCall);
					dialog.Show(SupportFragmentManager, typeof(ConfirmCallDialog).Name);
				}
			}
			catch (Exception ex)
			{
				// Any exception while showing the dialog becomes an error message instead of
				// escaping the click handler.
				Show(new Message(MessageType.Error, Strings.CannotActivatePhone, ex.Message));
			}
		}
		void OnCall(string number)
		{
			var intent = new Intent(Intent.ActionCall);
			// For example, the number 112 becomes the URI tel:112, and ActionCall dials it without
			// showing the dialer first.
			intent.SetData(Uri.Parse(string.Format("tel:{0}", number)));
			StartActivity(intent);
		}
	}
}
