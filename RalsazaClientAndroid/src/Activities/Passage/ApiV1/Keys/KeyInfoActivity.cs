/*
 * Shows the details of one passage key, picked by the id and type in the launching intent, and
 * lets the user activate or deactivate it, delete a code, or open KeyDetailsActivity to edit it.
 * OnCreate wires up the views first, then fetches the key. A successful fetch goes to
 * OnKeySucceeded, which fills the screen and stores the key and its activation state for the
 * button handlers to use. The activity returns Ok or Canceled to its caller, and an Ok from the
 * details screen is passed on as well.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;

using Java.Lang;

using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Model;
using Ralsaza.Client.Android.Widgets;
using Ralsaza.Client.Android.Dialogs;
using Ralsaza.Client.Android.Activities.Base;

namespace Ralsaza.Client.Android.Activities.Passage.ApiV1.Keys
{
    /// <summary>
    /// Portrait is locked, and orientation and screen-size changes are declared as handled, so
    /// Android does not recreate the activity on these changes and the loaded fields survive.
    /// </summary>
    [Activity(Label = nameof(Ralsaza), ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    internal sealed class KeyInfoActivity : BaseActivityWithActionBar
    {
        /// <summary>
        /// Nullable, so a flag not yet read from the intent can be told apart from a false that was
        /// read.
        /// </summary>
        private bool? _isNew;
        /// <summary>
        /// Zero stands both for "not read yet" and for "no id". When the extra is missing or 0, the
        /// getter reads the intent again on every access.
        /// </summary>
        private int _keyId;
        private KeyType? _keyType;

        /// <summary>
        /// Null until a fetch succeeds. Set only by OnKeySucceeded, together with _isActivated.
        /// </summary>
        private DoormanKey _key;
        private bool _isActivated;

        private Interval _interval;

        private Button _btnActivateOrDeactivate;
        private TextView _lblInterval;

        private ImageButton _btnDelete;
        private ImageButton _btnEdit;

        #region Data

        /// <summary>
        /// A new key gets an accept icon that finishes with Ok. Any other key gets a back icon that
        /// finishes with Canceled.
        /// </summary>
        protected override DoormanActionBar.Data ActionBarData
        {
            get
            {
                if(IsNew)
                {
                    return DoormanActionBar.Data.Forward(Resource.Drawable.actionbar_accept, OnAccept);
                }
                return DoormanActionBar.Data.Backward(Resource.Drawable.actionbar_back, OnBack);
            }
        }

        private bool IsNew
        {
            get
            {
                if(!_isNew.HasValue)
                {
                    _isNew = Intent.GetBooleanExtra(Intents.KEY_INFO_NEW, false);
                }
                return _isNew.Value;
            }
        }

        private int KeyId
        {
            get
            {
                if(_keyId == 0)
                {
                    _keyId = Intent.GetIntExtra(Intents.KEY_INFO_ID, 0);
                }
                return _keyId;
            }
        }

        private KeyType KeyType
        {
            get
            {
                if(!_keyType.HasValue)
                {
                    // With no extra present, 0 is cast, which gives the KeyType member whose value
                    // is 0.
                    _keyType = (KeyType)Intent.GetIntExtra(Intents.KEY_INFO_TYPE, 0);
                }
                return _keyType.Value;
            }
        }

        /// <summary>
        /// The setter writes to _lblInterval, so the label must be found before the first
        /// assignment, as OnCreate does.
        /// </summary>
        private Interval Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
                _lblInterval.Text = value.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Views are found and handlers attached before the await, so they exist by the time the
        /// key arrives. If the fetch returns no value, the screen keeps its initial state.
        /// </summary>
        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Initialize(Resource.Layout.ActivityKeyInfo);

            _lblInterval = FindViewById<TextView>(Resource.Id.key_info_lblinterval);

            _btnActivateOrDeactivate = FindViewById<Button>(Resource.Id.btnActivateKey);
            _btnActivateOrDeactivate.Click += OnActivateOrDeactivate;
            // Service keys never show the activate/deactivate button.
            _btnActivateOrDeactivate.Visibility = KeyType == KeyType.ServiceKey ? ViewStates.Gone : ViewStates.Visible;

            _btnDelete = FindViewById<ImageButton>(Resource.Id.btnDelete);
            _btnDelete.Click += OnDelete;

            _btnEdit = FindViewById<ImageButton>(Resource.Id.btnEdit);
            _btnEdit.Click += OnEdit;

            // An empty interval gives the label text before loading, and also when there is no id
            // or the fetch fails.
            Interval = new Interval(null, null);
            if(KeyId != 0)
            {
                // Service keys are fetched through their own call. The key is taken from Right
                // only when HasValue is true.
                var res = KeyType == KeyType.ServiceKey ? await Api.GetServiceKeyAsync(KeyId) : await Api.GetKeyAsync(KeyId);
                if(res.HasValue)
                {
                    OnKeySucceeded(res.Right);
                }
            }
        }

        /// <summary>
        /// When the details screen reports Ok, this screen also returns Ok and closes, so the
        /// caller sees the edit as a change.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if(requestCode == RequestCodes.KEY_DETAILS_ACTIVITY && resultCode == Result.Ok)
            {
                SetResult(resultCode);
                Finish();
            }
        }

        /// <summary>
        /// Types other than the three listed fall back to the generic key label.
        /// </summary>
        private static string GetKeytype(DoormanKey key)
        {
            switch(key.Type)
            {
                case KeyType.Code:
                    return PassageStrings.Keytype_Code;
                case KeyType.ServiceKey:
                    return PassageStrings.Keytype_ServiceKey;
                case KeyType.SpareKey:
                    return PassageStrings.Keytype_SpareKey;
            }
            return PassageStrings.Keytype_Key;
        }

        private void OnKeySucceeded(DoormanKey key)
        {
            _key = key;
            // A key counts as activated when it has at least one active lock.
            _isActivated = key.ActiveLocks.Any();

            _btnActivateOrDeactivate.Text = _isActivated ? PassageStrings.Deactivate : PassageStrings.Activate;

            Interval = new Interval(key.Start, key.End);

            FindViewById<TextView>(Resource.Id.key_info_lblname).Text = key.Name;

            FindViewById<ImageView>(Resource.Id.key_info_icon).SetImageResource(key.GetContentImageId());
            FindViewById<TextView>(Resource.Id.key_info_contenttype).Text = GetKeytype(key);
            FindViewById<TextView>(Resource.Id.key_info_lblloggingvalue).Text = key.AllowLogging ? PassageStrings.Logging_On : PassageStrings.Logging_Off;
            FindViewById<TextView>(Resource.Id.key_info_lblallowcodeinentrancevalue).Text = key.AllowCodeInEntrance ? PassageStrings.AllowCodeInEntrance_On : PassageStrings.AllowCodeInEntrance_Off;

            // Only codes keep the delete label and button. For every other type the delete label,
            // the delete button and the separator are hidden, so deletion can only be reached for
            // codes.
            switch(key.Type)
            {
                case KeyType.Code:
                    FindViewById<TextView>(Resource.Id.lbldeletelabel).Text = PassageStrings.DeleteCode;
                    FindViewById<TextView>(Resource.Id.lbleditaccesslabel).Text = PassageStrings.EditCode;
                    break;

                default:
                    FindViewById<TextView>(Resource.Id.lbldeletelabel).Text = PassageStrings.DeleteKey;
                    FindViewById<TextView>(Resource.Id.lbldeletelabel).Visibility = ViewStates.Gone;

                    FindViewById<TextView>(Resource.Id.lbleditaccesslabel).Text = PassageStrings.EditKey;
                    _btnDelete.Visibility = ViewStates.Gone;
                    FindViewById<View>(Resource.Id.viewseperator1).Visibility = ViewStates.Gone;
                    break;
            }

            // The main layout is made visible here, once a key has loaded.
            FindViewById<LinearLayout>(Resource.Id.key_info_mainLayout).Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The label and the flag change only after the API call returns a value, and a failed call
        /// leaves both as they were. For example, with _isActivated false, a successful
        /// ActivateAsync sets the text to Deactivate and the flag to true.
        /// </summary>
        private async void OnActivateOrDeactivate(object sender, EventArgs e)
        {
            if(_key != null)
            {
                if(!_isActivated)
                {
                    var value = await Api.ActivateAsync(_key);
                    if(value.HasValue)
                    {
                        _btnActivateOrDeactivate.Text = _isActivated ? PassageStrings.Activate : PassageStrings.Deactivate;
                        _isActivated = !_isActivated;
                    }
                }
                else
                {
                    var value = await Api.DeactivateAsync(_key);
                    if(value.HasValue)
                    {
                        _btnActivateOrDeactivate.Text = _isActivated ? PassageStrings.Activate : PassageStrings.Deactivate;
                        _isActivated = !_isActivated;
                    }
                }
            }
        }

        /// <summary>
        /// Deletion needs confirmation first. The dialog's type name serves as its fragment tag.
        /// </summary>
        private void OnDelete(object sender, EventArgs e)
        {
            var dialog = new YesOrNoQuestionDialog(PassageStrings.DeleteCode, PassageStrings.DeleteCodeQuestion, OnDeleteConfirmed);
            dialog.Show(SupportFragmentManager, nameof(YesOrNoQuestionDialog));
        }

        /// <summary>
        /// On success the screen returns Ok and closes. On failure the screen stays open and
        /// nothing changes.
        /// </summary>
        private async void OnDeleteConfirmed()
        {
            var result = await Api.DeleteAsync(_key);
            if(result.HasValue)
            {
                SetResult(Result.Ok);
                Finish();
            }
        }

        /// <summary>
        /// Service keys and spare keys get a warning instead of the editor. Other keys open the
        /// details screen with the same id and the key's type, and its result comes back through
        /// OnActivityResult.
        /// </summary>
        private void OnEdit(object sender, EventArgs e)
        {
            if(_key.Type == KeyType.ServiceKey)
            {
                Show(new Message(MessageType.Warning, PassageStrings.UnableToEditServiceKeys, string.Empty));
                return;
            }
            else if(_key.Type == KeyType.SpareKey)
            {
                Show(new Message(MessageType.Warning, PassageStrings.UnableToEditSpareKeys, string.Empty));
                return;
            }

            StartActivityForResult(new Intent(this, typeof(KeyDetailsActivity)).PutExtra(Intents.KEY_INFO_ID, KeyId).PutExtra(Intents.KEY_INFO_TYPE, (int)_key.Type), RequestCodes.KEY_DETAILS_ACTIVITY);
        }

        /// <summary>
        /// Used as the action-bar action for a new key; confirms it with Ok.
        /// </summary>
        private void OnAccept()
        {
            SetResult(Result.Ok);
            Finish();
        }

        /// <summary>
        /// Leaving through the back action reports Canceled to the caller.
        /// </summary>
        private void OnBack()
        {
            SetResult(Result.Canceled);
            Finish();
        }
    }
}
