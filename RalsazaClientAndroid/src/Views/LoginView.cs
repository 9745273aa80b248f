/*
 * Login form with server, username and password fields and a pincode chooser, built from the
 * view_login layout with localized labels and hints. The four public properties pass straight
 * through to the widgets, so callers read the entered values from them. Pressing Next on the
 * keyboard moves focus from server to username to password, and entering a complete pincode hides
 * the soft keyboard. This view only sets the login button's label.
 */
namespace Ralsaza.Client.Android.Views
{
    using Ralsaza.Client.Android.Widgets;
    using Ralsaza.Client.Model;
    using global::Android.Content;
    using global::Android.Graphics;
    using global::Android.Runtime;
    using global::Android.Util;
    using global::Android.Views;
    using global::Android.Views.InputMethods;
    using global::Android.Widget;

    internal sealed class LoginView : LinearLayout
    {
        private readonly EditText _txtServer;
        private readonly EditText _txtUsername;
        private readonly EditText _txtPassword;
        private readonly PinCodeView _viewPincode;

        public LoginView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflated with attachToRoot true, so FindViewById on this view reaches the layout's
            // widgets.
            inflater.Inflate(Resource.Layout.view_login, this, true);

            var lblServer = this.FindViewById<TextView>(Resource.Id.lblServer);
            lblServer.Text = AccountStrings.Server;
            this._txtServer = this.FindViewById<EditText>(Resource.Id.txtServer);
            this._txtServer.Hint = AccountStrings.ServerPlaceholder;

            var lblUsername = this.FindViewById<TextView>(Resource.Id.lblUsername);
            lblUsername.Text = AccountStrings.Username;
            this._txtUsername = this.FindViewById<EditText>(Resource.Id.txtUsername);
            this._txtUsername.Hint = AccountStrings.UsernamePlaceholder;

            var lblPassword = this.FindViewById<TextView>(Resource.Id.lblPassword);
            lblPassword.Text = AccountStrings.Password;
            this._txtPassword = this.FindViewById<EditText>(Resource.Id.txtPassword);
            this._txtPassword.Hint = AccountStrings.PasswordPlaceholder;

            var lblPincode = this.FindViewById<TextView>(Resource.Id.lblPincode);
            lblPincode.Text = AccountStrings.ChoosePin;
            this._viewPincode = this.FindViewById<PinCodeView>(Resource.Id.viewPincode);
            this._viewPincode.PincodeEntered += this.OnPincodeEntered;

            var btnLogin = this.FindViewById<Button>(Resource.Id.btnLogin);
            btnLogin.Text = AccountStrings.Login;

            // Only ImeAction.Next moves focus: from the server field to username here, and from
            // username to password below.
            this._txtServer.EditorAction += (sender, e) =>
            {
                if (e.ActionId == ImeAction.Next)
                {
                    this._txtUsername.RequestFocus();
                }
            };
            this._txtUsername.EditorAction += (sender, e) =>
            {
                if (e.ActionId == ImeAction.Next)
                {
                    this._txtPassword.RequestFocus();
                }
            };
        }

        public string Server
        {
            get
            {
                return this._txtServer.Text;
            }

            set
            {
                this._txtServer.Text = value;
            }
        }

        public string Username
        {
            get
            {
                return this._txtUsername.Text;
            }

            set
            {
                this._txtUsername.Text = value;
            }
        }

        public string Password
        {
            get
            {
                return this._txtPassword.Text;
            }

            set
            {
                this._txtPassword.Text = value;
            }
        }

        public string Pincode
        {
            get
            {
                // Returns whatever the pin view holds; no numeric check is made here, unlike in
                // KeyDetailsView.
                return this._viewPincode.Pincode;
            }

            set
            {
                this._viewPincode.Pincode = value;
            }
        }

        /// <summary>
        /// Runs both when focus is gained and when it is lost, and each time passes focus to the
        /// server field. As a result, focus that lands on this layout ends up in the first input.
        /// </summary>
        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
            this._txtServer.RequestFocus();
        }

        private void OnPincodeEntered(object sender, string pincode)
        {
            var imm = (InputMethodManager)this.Context.GetSystemService(Context.InputMethodService);
            // Uses the pin view's window token, so the keyboard is closed for the window that
            // contains the pin view.
            imm.HideSoftInputFromWindow(this._viewPincode.WindowToken, HideSoftInputFlags.None);
        }
    }
}
