/*
 * Edits one key: its name, a user code or an optional four-digit pincode, a time interval and two
 * permission switches, on top of the view_keydetails layout. Most public properties read and write
 * the widgets directly, so the widgets hold the state, and only Type and Interval are kept in
 * fields. Code routes through the private Usercode or Pincode property depending on Type, so Type
 * must be set before Code is read or written. SetKey only toggles which layouts are visible from
 * the key's type; it sets neither Type nor any value.
 */
namespace Ralsaza.Client.Android.Views
{
    using Ralsaza.Client.ApiV1.Model.Passage;
    using Ralsaza.Client.Android.Widgets;
    using Ralsaza.Client.Model;
    using global::Android.Content;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Widget;
    using global::Android.Util;

    internal sealed class KeyDetailsView : LinearLayout
    {
        private readonly EditText _txtName;
        private readonly Switch _switchPincode;
        private readonly LinearLayout _layoutPincode;
        private readonly PinCodeView _pincodeView;
        private readonly UserCodeView _usercodeView;
        private readonly Button _btnChangePincode;
        private readonly Button _btnChangeUsercode;
        private readonly TextView _lblInterval;
        private readonly Switch _switchAllowCodeInEntrance;
        private readonly Switch _switchAllowLogging;
        
        /// <summary>
        /// Decides whether Code goes through the user code view or the pincode view; nothing in
        /// this view ties it to the layout switching done in SetKey.
        /// </summary>
        private KeyType _type;
        private Interval _interval;

        public KeyDetailsView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // attachToRoot is true, so the layout's children become children of this view and the
            // FindViewById calls below can find them.
            inflater.Inflate(Resource.Layout.view_keydetails, this, true);

            this._txtName = this.FindViewById<EditText>(Resource.Id.txtName);
            this._txtName.Hint = PassageStrings.Placeholder_Codename;

            this._switchPincode = this.FindViewById<Switch>(Resource.Id.switchPincode);
            this._switchPincode.CheckedChange += this.OnComplementWithPincodeChanged;
            this._switchPincode.TextOff = "0";
            this._switchPincode.TextOn = "1";
            this._layoutPincode = this.FindViewById<LinearLayout>(Resource.Id.layoutPincode);
            // Hidden at start; OnComplementWithPincodeChanged shows it only while the pincode
            // switch is checked.
            this._layoutPincode.Visibility = ViewStates.Gone;
            this._pincodeView = this.FindViewById<PinCodeView>(Resource.Id.viewPincode);
            // Both code views share one handler, which hides the soft keyboard once a code has
            // been entered.
            this._pincodeView.PincodeEntered += this.OnCodeEntered;
            this._usercodeView = this.FindViewById<UserCodeView>(Resource.Id.viewUsercode);
            this._usercodeView.CodeEntered += this.OnCodeEntered;
            this._btnChangePincode = this.FindViewById<Button>(Resource.Id.btnChangePincode);
            this._btnChangePincode.Text = Strings.ChangeCode;
            this._btnChangePincode.Click += this.OnChangePincode;
            this._btnChangeUsercode = this.FindViewById<Button>(Resource.Id.btnChangeUsercode);
            this._btnChangeUsercode.Text = Strings.ChangeCode;
            this._btnChangeUsercode.Click += this.OnChangeUsercode;
            this.FindViewById<TextView>(Resource.Id.lblComplementWithPincode).Text = Strings.ComplementWithFourDigitCode;

            this.FindViewById<TextView>(Resource.Id.lblInterval).Text = Strings.TimeLimitations;
            this._lblInterval = this.FindViewById<TextView>(Resource.Id.lblIntervalContent);

            this._switchAllowCodeInEntrance = this.FindViewById<Switch>(Resource.Id.switchAllowCodeInEntrance);
            this._switchAllowCodeInEntrance.TextOff = "0";
            this._switchAllowCodeInEntrance.TextOn = "1";
            this._switchAllowLogging = this.FindViewById<Switch>(Resource.Id.switchAllowLogging);
            this._switchAllowLogging.TextOff = "0";
            this._switchAllowLogging.TextOn = "1";
            this.FindViewById<TextView>(Resource.Id.lblAllowLogging).Text = PassageStrings.AllowLogging;
            this.FindViewById<TextView>(Resource.Id.lblAllowCodeInEntrance).Text = PassageStrings.AllowCodeInEntrance;
            this.FindViewById<TextView>(Resource.Id.lblInfo_AllowLogging).Text = PassageStrings.Info_AllowLogging;
        }

        public string Name
        {
            get
            {
                return this._txtName.Text;
            }

            set
            {
                this._txtName.Text = value;
            }
        }

        public KeyType Type
        {
            get
            {
                return this._type;
            }

            set
            {
                this._type = value;
            }
        }

        public bool ComplementWithPincode
        {
            get
            {
                return this._switchPincode.Checked;
            }

            set
            {
                this._switchPincode.Checked = value;
            }
        }

        public Interval Interval
        {
            get
            {
                return this._interval;
            }

            set
            {
                this._interval = value;
                // The label shows value.ToString(), so a null Interval cannot be assigned here.
                this._lblInterval.Text = value.ToString();
            }
        }

        public bool AllowCodeInEntrance 
        {
            get
            {
                return this._switchAllowCodeInEntrance.Checked;
            }

            set
            {
                this._switchAllowCodeInEntrance.Checked = value;
            }
        }

        public bool AllowLogging
        {
            get
            {
                return this._switchAllowLogging.Checked;
            }

            set
            {
                this._switchAllowLogging.Checked = value;
            }
        }

        public Code Code
        {
            get
            {
                // For a code key, an empty user code yields a Code with an empty Value and a
                // numeric code yields that code. Any other text, such as the untouched "******"
                // mask, makes the whole Code null.
                if (this.Type == KeyType.Code)
                {
                    var usercode = this.Usercode;
                    return usercode == null ? null : new Code { Value = usercode };
                }

                // For other key types the result is never null. Value holds the pincode only when
                // the switch is on and the pin view holds a number; otherwise it is null, so the
                // "****" mask written by the setter reads back as null.
                if (this.ComplementWithPincode)
                {
                    var pincode = this.Pincode;
                    return new Code { Value = string.IsNullOrEmpty(pincode) ? null : pincode };
                }

                return new Code { Value = null };
            }

            set
            {
                if (this.Type == KeyType.Code)
                {
                    // A null Code is passed on as an empty string. For other key types this
                    // unchecks the pincode switch; for code keys it leaves the user code view as
                    // it was.
                    this.Usercode = value != null ? value.Value : string.Empty;
                }
                else
                {
                    this.Pincode = value != null ? value.Value : string.Empty;
                }
            }
        }

        private string Pincode
        {
            get
            {
                int pincode;
                // The view's text is returned as typed, so leading zeros survive, for example
                // "0042". Text that int.TryParse rejects gives null, including digit strings above
                // int.MaxValue such as "9999999999".
                if (!string.IsNullOrEmpty(this._pincodeView.Pincode) && int.TryParse(this._pincodeView.Pincode, out pincode))
                {
                    return this._pincodeView.Pincode;
                }

                return null;
            }

            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The real pincode is never shown: any non-empty value writes the fixed mask
                    // and turns the switch on. Checking the switch also reveals the pincode layout
                    // through the CheckedChange handler.
                    this._pincodeView.Pincode = "****";
                    this.ComplementWithPincode = true;
                }
                else
                {
                    this.ComplementWithPincode = false;
                }
            }
        }

        private string Usercode
        {
            get
            {
                int usercode;
                if (!string.IsNullOrEmpty(this._usercodeView.Code) && int.TryParse(this._usercodeView.Code, out usercode))
                {
                    return this._usercodeView.Code;
                }

                // Unlike Pincode, an empty view gives an empty string while unparsable text gives
                // null; the Code getter turns these into an empty Value and a null Code.
                return string.IsNullOrEmpty(this._usercodeView.Code) ? string.Empty : null;
            }

            set
            {
                // An empty value leaves the view's current content; a non-empty one is shown only
                // as a six-character mask.
                if (!string.IsNullOrEmpty(value))
                {
                    this._usercodeView.Code = "******";
                }
            }
        }

        public void SetKey(DoormanKey key)
        {
            // With no key, the code-key layout is used: the user code and entrance option are
            // visible and the pincode switch is hidden.
            if (key == null)
            {
                this.FindViewById<LinearLayout>(Resource.Id.layoutComplementWithPincode).Visibility = ViewStates.Gone;
                this.FindViewById<LinearLayout>(Resource.Id.layoutUsercode).Visibility = ViewStates.Visible;
                this.FindViewById<LinearLayout>(Resource.Id.layoutAllowCodeInEntrance).Visibility = ViewStates.Visible;
                return;
            }

            if (key.Type == KeyType.Code)
            {
                this.FindViewById<LinearLayout>(Resource.Id.layoutComplementWithPincode).Visibility = ViewStates.Gone;
                this.FindViewById<LinearLayout>(Resource.Id.layoutUsercode).Visibility = ViewStates.Visible;
            }
            else
            {
                this.FindViewById<LinearLayout>(Resource.Id.layoutComplementWithPincode).Visibility = ViewStates.Visible;
                this.FindViewById<LinearLayout>(Resource.Id.layoutUsercode).Visibility = ViewStates.Gone;
            }

            // The entrance option is visible for every key type.
            this.FindViewById<LinearLayout>(Resource.Id.layoutAllowCodeInEntrance).Visibility = ViewStates.Visible;
        }

        private void OnComplementWithPincodeChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            this._layoutPincode.Visibility = e.IsChecked ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnCodeEntered(object sender, string e)
        {
            var inputManager = (global::Android.Views.InputMethods.InputMethodManager)this.Context.GetSystemService(Context.InputMethodService);
            // sender is the code view that raised the event, and its window token picks the window
            // whose keyboard is hidden.
            inputManager.HideSoftInputFromWindow((sender as View).WindowToken, global::Android.Views.InputMethods.HideSoftInputFlags.None);
        }

        private void OnChangePincode(object sender, System.EventArgs e)
        {
            // Clears the pin view, which drops any mask so a new pincode can be typed; the switch
            // state is left as it is.
            this._pincodeView.Clear();
        }

        private void OnChangeUsercode(object sender, System.EventArgs e)
        {
            // Unlike the pin view's Clear, the user code view's Clear is handed the input method
            // manager.
            this._usercodeView.Clear((global::Android.Views.InputMethods.InputMethodManager)this.Context.GetSystemService(Context.InputMethodService));
        }
    }
}
