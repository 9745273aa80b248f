/*
 * Dialog that asks for the current password and a new one typed twice, built on TwoButtonsDialog,
 * which supplies the frame, title and buttons from the overridden properties. OnCreateDialog lets
 * the base inflate the layout, then labels the three fields and sets their hints. Cancel dismisses
 * the dialog. Ok raises ChangePassword with the three raw texts and does not dismiss the dialog
 * here.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class ChangePasswordDialog : TwoButtonsDialog
    {
        private EditText _oldPassword;
        private EditText _newPassword;
        private EditText _verifyPassword;

        /// <summary>
        /// Raised only on Ok. The args carry the old, new and repeated text without any check, so
        /// matching or emptiness checks are up to the subscriber.
        /// </summary>
        public event EventHandler<ChangePasswordEventArgs> ChangePassword;
        
        protected override String Title
        {
            get
            {
                return AccountStrings.ChangePassword;
            }
        }
        
        protected override int LayoutResourceId
        {
            get
            {
                return Resource.Layout.account_changepassword;
            }
        }
        
        protected override String NegativeButtonCaption
        {
            get
            {
                return Strings.Cancel;
            }
        }
        
        protected override String PositiveButtonCaption
        {
            get
            {
                return Strings.Ok;
            }
        }

	    public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The base call inflates account_changepassword into the dialog, so the fields below
            // can be looked up only after it returns.
            var dialog = base.OnCreateDialog(savedInstanceState);

            dialog.FindViewById<TextView>(Resource.Id.label_oldpwd).Text = AccountStrings.CurrentPassword;
            dialog.FindViewById<TextView>(Resource.Id.label_newpwd).Text = AccountStrings.NewPassword;
            dialog.FindViewById<TextView>(Resource.Id.label_verifypwd).Text = AccountStrings.VerifyPassword;

            _oldPassword = dialog.FindViewById<EditText>(Resource.Id.oldpwd);
            _oldPassword.Hint = AccountStrings.CurrentPasswordPlaceholder;
            _newPassword = dialog.FindViewById<EditText>(Resource.Id.newpwd);
            _newPassword.Hint = AccountStrings.NewPasswordPlaceholder;
            _verifyPassword = dialog.FindViewById<EditText>(Resource.Id.verifypwd);
            _verifyPassword.Hint = AccountStrings.VerifyPasswordPlaceholder;

            return dialog;
        }

	    protected override void OnNegativeButtonClicked(object sender, EventArgs e)
        {
            Dismiss();
        }
        
        protected override void OnPositiveButtonClicked(object sender, EventArgs e)
        {
            // With no subscriber, Ok does nothing.
            if (ChangePassword != null)
                ChangePassword(this, new ChangePasswordEventArgs(_oldPassword.Text, _newPassword.Text, _verifyPassword.Text));
        }
    }
}
