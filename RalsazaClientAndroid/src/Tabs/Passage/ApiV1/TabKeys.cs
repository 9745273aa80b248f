/*
 * Lists V1 keys, each with its name, a status image and a "more" image that opens the key's info
 * screen. The action bar's plus button opens KeyDetailsActivity to create a code. Both screens are
 * started for a result, and an OK result from either of them triggers Reload, which fetches the
 * keys and replaces the adapter. Reset redraws the cached list without a request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Passage.ApiV1.Keys;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.ApiV1.Model.Passage;

namespace Ralsaza.Client.Android.Tabs.Passage.ApiV1
{
	internal sealed class TabKeys : TabPassageBase
	{
		private IEnumerable<DoormanKey> _keys;
		private ListView _listViewKeys;

		protected override DoormanActionBar.Data ActionBarData
		{
			get
			{
				return DoormanActionBar.Data.BackwardAndForward(Resource.Drawable.Menu, OpenMenu, Resource.Drawable.Plus,
					OnCreateCode);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = inflater.Inflate(Resource.Layout.tab_keys, container, attachToRoot: false);

			_listViewKeys = view.FindViewById<ListView>(Resource.Id.ListViewKeys);

			return view;
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Any result other than OK, such as the user backing out, leaves the list untouched.
			if (resultCode != (int) Result.Ok)
			{
				return;
			}

			// KEY_INFO_ACTIVITY comes from ShowInfo, which starts the info screen through this
			// fragment, so its result arrives here.
			if (requestCode == RequestCodes.KEY_DETAILS_ACTIVITY || requestCode == RequestCodes.KEY_INFO_ACTIVITY)
			{
				Reload();
			}
		}

		protected override async void Reload()
		{
			base.Reload();

			var maybeKeys = await Api.GetKeysAsync();

			// A failed fetch keeps the previous keys and adapter.
			if (maybeKeys.HasValue)
			{
				_keys = maybeKeys.Right;
				_listViewKeys.Adapter = new KeysArrayAdapter(Activity, _keys, OnShow);
			}
		}

		protected override void Reset()
		{
			if (_keys == null)
			{
				// Keeps _keys from being null, because the adapter constructor calls ToList on it.
				_keys = Enumerable.Empty<DoormanKey>();
			}
			_listViewKeys.Adapter = new KeysArrayAdapter(Activity, _keys, OnShow);
		}

		private void OnCreateCode()
		{
			StartActivityForResult(new Intent(Activity, typeof (KeyDetailsActivity)), RequestCodes.KEY_DETAILS_ACTIVITY);
		}

		private void OnShow(DoormanKey key)
		{
			key.ShowInfo(this, Activity);
		}

		private sealed class KeysArrayAdapter : ArrayAdapter<DoormanKey>
		{
			private readonly IEnumerable<DoormanKey> _values;
			private readonly Action<DoormanKey> _showAction;

			/// <summary>
			/// The base class gets a ToList copy for its item count, while GetView reads positions
			/// from _values.
			/// </summary>
			public KeysArrayAdapter(Context context, IEnumerable<DoormanKey> values, Action<DoormanKey> showAction)
				: base(context, Resource.Layout.list_item_key, values.ToList())
			{
				_values = values;
				_showAction = showAction;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				var key = _values.ElementAt(position);
				var inflater = (LayoutInflater) Context.GetSystemService(Context.LayoutInflaterService);

				// convertView is ignored, so every row is new and its "more" image gets a single
				// Click handler.
				var rowView = inflater.Inflate(Resource.Layout.list_item_key, parent, attachToRoot: false);
				var textViewName = rowView.FindViewById<TextView>(Resource.Id.TextViewName);
				textViewName.Text = key.Name;

				var imageViewKey = rowView.FindViewById<ImageView>(Resource.Id.ImageViewKeyType);
				imageViewKey.SetImageResource(key.GetImageId());

				var button = rowView.FindViewById<ImageView>(Resource.Id.ImageViewMore);
				button.Clickable = true;
				// The lambda captures this row's key, so a tap opens the info for the key in that
				// row.
				button.Click += (s, e) => _showAction(key);
				return rowView;
			}
		}
	}
}
