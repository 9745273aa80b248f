/*
 * Dialog that asks for the current pin code and a new one entered twice, using three PinCodeView
 * controls inside the TwoButtonsDialog frame. After the base inflates the layout, OnCreateDialog
 * labels the three fields and keeps references to the views. Cancel dismisses the dialog. Ok
 * raises ChangePincode with the three Pincode values and does not close the dialog itself.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class ChangePincodeDialog : TwoButtonsDialog
    {
        private PinCodeView _oldPincode;
        private PinCodeView _newPincode;
        private PinCodeView _verifyPincode;

        /// <summary>
        /// Raised only on Ok. Nothing here compares the new pin with its repetition, so that check
        /// belongs to the subscriber.
        /// </summary>
        public event EventHandler<ChangePincodeByPincodeEventArgs> ChangePincode;
        
        protected override String Title
        {
            get
            {
                return AccountStrings.ChangePincode;
            }
        }
        
        protected override int LayoutResourceId
        {
            get
            {
                return Resource.Layout.account_changepincode;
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

            dialog.FindViewById<TextView>(Resource.Id.label_oldpin).Text = AccountStrings.CurrentPincode;
            dialog.FindViewById<TextView>(Resource.Id.label_newpin).Text = AccountStrings.NewPincode;
            dialog.FindViewById<TextView>(Resource.Id.label_verifypin).Text = AccountStrings.VerifyPincode;

            // Unlike the password fields, these views get no hints. They are found in the content
            // that the base call just inflated.
            _oldPincode = dialog.FindViewById<PinCodeView>(Resource.Id.oldpin);
            _newPincode = dialog.FindViewById<PinCodeView>(Resource.Id.newpin);
            _verifyPincode = dialog.FindViewById<PinCodeView>(Resource.Id.verifypin);

            return dialog;
        }

	    protected override void OnNegativeButtonClicked(object sender, EventArgs e)
        {
            Dismiss();
        }
        
        protected override void OnPositiveButtonClicked(object sender, EventArgs e)
        {
            // Without a subscriber, Ok has no effect.
            if (ChangePincode != null)
                ChangePincode(this, new ChangePincodeByPincodeEventArgs(_oldPincode.Pincode, _newPincode.Pincode, _verifyPincode.Pincode));
        }
    }
}
