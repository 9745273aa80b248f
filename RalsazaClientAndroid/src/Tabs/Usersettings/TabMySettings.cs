/*
 * Shows the signed-in user's name, account type and creation date, and opens dialogs to change the
 * password, change the pincode or reset a forgotten pincode. OnCreateView inflates the layout,
 * wires the three buttons and keeps the label views that Reset later fills, so Reload and Reset
 * need OnCreateView to have run first. Each button opens a dialog tagged with its type name. The
 * dialog's submit event goes to an overload that calls the API and, only when the call returns a
 * value, closes the dialog by finding it again by that tag.
 */
namespace Ralsaza.Client.Android.Tabs.Usersettings
{
    using System;
    using Ralsaza.Client.ApiV1.Model;
    using Ralsaza.Client.Android.Dialogs;
    using Ralsaza.Client.Model;
    using global::Android.OS;
    using global::Android.Support.V4.App;
    using global::Android.Views;
    using global::Android.Widget;

    internal sealed class TabMySettings : TabBase
    {
        private Account _account;
        private TextView _userName;
        private TextView _userType;
        private TextView _userCreated;

        /// <summary>
        /// Read from Context on first use and then cached, so later Reload calls reuse the same
        /// object; only while Context.Account is null is it fetched again on the next access.
        /// </summary>
        private Account Account
        {
            get
            {
                return this._account ?? (this._account = this.Context.Account);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.tab_usersettings, container, false);

            // Account
            var btnChangePassword = view.FindViewById<Button>(Resource.Id.btnChangePassword);
            btnChangePassword.Text = AccountStrings.ChangePassword;
            btnChangePassword.Click += this.OnChangePassword;

            var btnChangePincode = view.FindViewById<Button>(Resource.Id.btnChangePincode);
            btnChangePincode.Text = AccountStrings.ChangePincode;
            btnChangePincode.Click += this.OnChangePincode;

            var btnForgotPincode = view.FindViewById<Button>(Resource.Id.btnForgotPincode);
            btnForgotPincode.Text = AccountStrings.ForgotPincode;
            btnForgotPincode.Click += this.OnForgotPincode;
            
            this._userName = view.FindViewById<TextView>(Resource.Id.lblName);
            this._userType = view.FindViewById<TextView>(Resource.Id.lblType);
            // These labels stay null until OnCreateView runs, and Reset writes to them without
            // checking.
            this._userCreated = view.FindViewById<TextView>(Resource.Id.lblCreated);
            
            return view;
        }

        protected override void Reload()
        {
            this.Reset();
        }

        protected override void Reset()
        {
            this._userName.Text = this.Context.Username;
            // Accounts with ApiVersion 0 show the Type string as given; for any other version
            // TypeValue is mapped, and every value other than Administrator is shown as limited.
            if (this.Account.ApiVersion == 0)
            {
                this._userType.Text = this.Account.Type;
            }
            else
            {
                this._userType.Text = (this.Account.TypeValue == Model.Account.AccountType.Administrator
                    ? AccountStrings.AccountType_Administrator
                    : AccountStrings.AccountType_Limited);  
            }

            // CreatedX is used as a format string with the creation time as its only argument.
            this._userCreated.Text = string.Format(AccountStrings.CreatedX, this.Account.AccountCreatedTime);
        }

        private void OnChangePassword(object sender, EventArgs e)
        {
            var dialog = new ChangePasswordDialog();
            // This handler only opens the dialog; the ChangePasswordEventArgs overload of
            // OnChangePassword receives the submitted values.
            dialog.ChangePassword += this.OnChangePassword;
            // The tag must stay the type name, because Dismiss looks the dialog up again by that
            // same name.
            dialog.Show(this.Activity.SupportFragmentManager, typeof(ChangePasswordDialog).Name);
        }

        private void OnChangePincode(object sender, EventArgs e)
        {
            var dialog = new ChangePincodeDialog();
            dialog.ChangePincode += this.OnChangePincode;
            dialog.Show(this.Activity.SupportFragmentManager, typeof(ChangePincodeDialog).Name);
        }

        private void OnForgotPincode(object sender, EventArgs e)
        {
            var dialog = new ForgotPincodeDialog();
            dialog.ForgotPincode += this.OnForgotPincode;
            dialog.Show(this.Activity.SupportFragmentManager, typeof(ForgotPincodeDialog).Name);
        }

        private async void OnChangePassword(object sender, ChangePasswordEventArgs e)
        {
            var result = await this.Api.ChangePasswordAsync(e);
            // When the API result has no value the dialog is not dismissed and stays on screen.
            if (result.HasValue)
            {
                this.Dismiss(typeof(ChangePasswordDialog));
            }
        }

        private async void OnChangePincode(object sender, ChangePincodeByPincodeEventArgs e)
        {
            var result = await this.Api.ChangePincodeAsync(e);
            if (result.HasValue)
            {
                this.Dismiss(typeof(ChangePincodeDialog));
            }
        }

        private async void OnForgotPincode(object sender, ChangePincodeByPasswordEventArgs e)
        {
            // Resolves to the ChangePincodeAsync overload for ChangePincodeByPasswordEventArgs; on
            // success it is the forgot-pincode dialog that closes, not the change-pincode one.
            var result = await this.Api.ChangePincodeAsync(e);
            if (result.HasValue)
            {
                this.Dismiss(typeof(ForgotPincodeDialog));
            }
        }

        private void Dismiss(Type dialogFragmentType)
        {
            // Does nothing when no fragment carries the tag or the fragment is not a
            // DialogFragment, for example when the dialog is no longer shown.
            var dialog = this.Activity.SupportFragmentManager.FindFragmentByTag(dialogFragmentType.Name) as DialogFragment;
            if (dialog != null)
            {
                dialog.Dismiss();
            }
        }
    }
}
