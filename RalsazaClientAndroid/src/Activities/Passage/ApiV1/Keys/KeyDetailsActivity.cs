/*
 * Creates or edits a key in a KeyDetailsView. OnCreate fills the view with defaults, and when the
 * intent carries a key id it loads that key and copies its fields in. The schedule button passes
 * the current interval to ScheduleActivity as strings, and OnActivityResult parses the returned
 * bounds back as UTC values. OnSave builds a DoormanKey from the view, sends it to the API and, on
 * success, opens KeyInfoActivity with the returned id before finishing.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.Interop;

using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Views;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.Model;


namespace Ralsaza.Client.Android.Activities.Passage.ApiV1.Keys
{
	[Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	sealed class KeyDetailsActivity : BaseActivityWithActionBar
	{
		/// <summary>
		/// Holds the cached key id; 0 means a new key or a value not read yet.
		/// </summary>
		int _keyId;
		KeyDetailsView _viewKeyDetails;

		int KeyId
		{
			get
			{
				// 0 is also the default for a missing extra, so for a new key each access reads
				// the intent again and still returns 0.
				if (_keyId == 0)
				{
					_keyId = Intent.GetIntExtra(Intents.KEY_INFO_ID, 0);
				}
				return _keyId;
			}
		}		

		protected override DoormanActionBar.Data ActionBarData
		{
			get
			{
				return DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.actionbar_back, OnBack, Resource.Drawable.actionbar_accept, OnSave);
			}
		}

		#region Event Handlers
		[Export]
		public void OnScheduleClick(View view)
		{
			var intent = new Intent(this, typeof(ScheduleActivity));
			// Only bounds that are set are passed, so ScheduleActivity receives no extra for an
			// open end.
			if (_viewKeyDetails.Interval.From != null)
			{
				intent.PutExtra(Intents.SCHEDULE_FROM, _viewKeyDetails.Interval.From.Value.ToString());
			}
			if (_viewKeyDetails.Interval.To != null)
			{
				intent.PutExtra(Intents.SCHEDULE_TO, _viewKeyDetails.Interval.To.Value.ToString());
			}
			StartActivityForResult(intent, RequestCodes.SCHEDULE_ACTIVITY);
		}
		#endregion

		protected override async void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Initialize(Resource.Layout.Activity_Key_Details);

			_viewKeyDetails = FindViewById<KeyDetailsView>(Resource.Id.vKeyDetails);
			// These defaults describe a new key and are also shown while an existing key loads.
			_viewKeyDetails.Type = KeyType.Code;
			_viewKeyDetails.Name = string.Empty;
			_viewKeyDetails.Code = null;
			_viewKeyDetails.Interval = new Interval(null, null);
			_viewKeyDetails.AllowLogging = true;
			_viewKeyDetails.AllowCodeInEntrance = false;

			if (KeyId != 0)
			{				
				// Because OnCreate is async, the screen shows the defaults until this call
				// returns; with no value, they stay in place.
				var response = await Api.GetKeyAsync(KeyId);
				if (response.HasValue)
				{
					var key = response.Right;
					_viewKeyDetails.SetKey(key);

					_viewKeyDetails.Type = key.Type;
					_viewKeyDetails.Name = key.Name;
					_viewKeyDetails.Code = key.Code;
					_viewKeyDetails.Interval = new Interval(key.Start, key.End);
					_viewKeyDetails.AllowLogging = key.AllowLogging;
					_viewKeyDetails.AllowCodeInEntrance = key.AllowCodeInEntrance;
				}
			}
			else
			{
				_viewKeyDetails.SetKey(null);
			}
		}
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Other request codes and cancelled results leave the interval unchanged.
			if (requestCode == RequestCodes.SCHEDULE_ACTIVITY && resultCode == Result.Ok)
			{
				_viewKeyDetails.Interval = new Interval(
					Parse(data, Intents.SCHEDULE_FROM),
					Parse(data, Intents.SCHEDULE_TO)
					);
			}
		}
		static DateTime? Parse(Intent data, string name)
		{
			var stringValue = data.GetStringExtra(name);
			DateTime parsedValue;
			if (!string.IsNullOrEmpty(stringValue) && DateTime.TryParse(stringValue, out parsedValue))
			{
				// The ticks are kept and only the kind becomes Utc, so a parsed 10:00 stays 10:00
				// with no conversion.
				return new DateTime(parsedValue.Ticks, DateTimeKind.Utc);
			}
			// A missing, empty or unparsable extra gives null, which means an open bound.
			return null;
		}

		void OnBack()
		{
			SetResult(Result.Canceled);
			Finish();
		}

		async void OnSave()
		{
			var key = new DoormanKey()
			{
				Id = KeyId,
				Type = _viewKeyDetails.Type,
				Name = _viewKeyDetails.Name,
				Code = _viewKeyDetails.Code,
				Start = _viewKeyDetails.Interval.From,
				End = _viewKeyDetails.Interval.To,
				AllowLogging = _viewKeyDetails.AllowLogging,
				AllowCodeInEntrance = _viewKeyDetails.AllowCodeInEntrance
			};
			var response = await Api.CreateOrUpdateAsync(key);
			if (response.HasValue)
			{
				// Ok is set before Finish so the caller receives it; KEY_INFO_NEW is true exactly
				// when KeyId was 0, and the returned value becomes the id shown.
				SetResult(Result.Ok);
				StartActivity(
					new Intent(this, typeof(KeyInfoActivity))
						.PutExtra(Intents.KEY_INFO_ID, response.Right)
						.PutExtra(Intents.KEY_INFO_TYPE, (int)_viewKeyDetails.Type)
						.PutExtra(Intents.KEY_INFO_NEW, KeyId == 0)
					);
				Finish();
			}
		}
	}
}
