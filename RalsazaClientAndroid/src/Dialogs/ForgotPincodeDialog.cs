/*
 * Collects the account password and a new pincode typed twice, and hands all three values to
 * ForgotPincode subscribers. The field and both pincode views are looked up in OnCreateDialog, so
 * the OK handler needs that to have run first. Cancel closes the dialog. OK does not dismiss it in
 * this class, so the dialog stays open while the event is handled.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class ForgotPincodeDialog : TwoButtonsDialog
    {
        private EditText _password;
        /// <summary>
        /// Holds the new pincode; its Pincode value goes out as the second event argument.
        /// </summary>
        private PinCodeView _newPincode;
        /// <summary>
        /// Holds the repeated pincode; no code here compares it with _newPincode.
        /// </summary>
        private PinCodeView _verifyPincode;

        public event EventHandler<ChangePincodeByPasswordEventArgs> ForgotPincode;

        protected override String Title
        {
            get
            {
                return AccountStrings.ForgotPincode;
            }
        }

        protected override int LayoutResourceId
        {
            get
            {
                return Resource.Layout.dialog_forgotpincode;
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
            var dialog = base.OnCreateDialog(savedInstanceState);

            dialog.FindViewById<TextView>(Resource.Id.lblForgotPincodePassword).Text = AccountStrings.Password;
            dialog.FindViewById<TextView>(Resource.Id.lblForgotPincodeNewPincode).Text = AccountStrings.NewPincode;
            dialog.FindViewById<TextView>(Resource.Id.lblForgotPincodeVerifyPincode).Text = AccountStrings.VerifyPincode;

            _password = dialog.FindViewById<EditText>(Resource.Id.editTextPassword);
            _password.Hint = AccountStrings.PasswordPlaceholder;
            _newPincode = dialog.FindViewById<PinCodeView>(Resource.Id.pinCodeViewNew);
            _verifyPincode = dialog.FindViewById<PinCodeView>(Resource.Id.pinCodeViewVerify);

            return dialog;
        }

        protected override void OnNegativeButtonClicked(object sender, EventArgs e)
        {
            Dismiss();
        }

        protected override void OnPositiveButtonClicked(object sender, EventArgs e)
        {
            // The two pincodes are passed as entered, without any check that they match, and the
            // dialog is left open.
            if (ForgotPincode != null)
                ForgotPincode(this, new ChangePincodeByPasswordEventArgs(_password.Text, _newPincode.Pincode, _verifyPincode.Pincode));
        }
    }
}
