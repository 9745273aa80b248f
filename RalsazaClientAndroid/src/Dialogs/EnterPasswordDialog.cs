/*
 * Asks for a password in a two-button dialog; the TwoButtonsDialog base builds it from the layout,
 * title and captions given here. The text field is found in OnCreateDialog, so the dialog must
 * have been created before the OK button can read it. OK closes the dialog and hands the typed
 * text to PasswordEntered. Cancel, and any cancel through OnCancel such as the back key, close it
 * and raise Dismissed instead.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class EnterPasswordDialog : TwoButtonsDialog
    {
        /// <summary>
        /// Assigned only in OnCreateDialog, and null until then; OnPositiveButtonClicked reads its
        /// Text.
        /// </summary>
        private EditText _password;

        public event EventHandler<PasswordEnteredEventArgs> PasswordEntered;

        /// <summary>
        /// Raised only when the dialog is closed without a password.
        /// </summary>
        public event EventHandler Dismissed;

        protected override String Title
        {
            get
            {
                return AccountStrings.Password;
            }
        }

        protected override int LayoutResourceId
        {
            get
            {
                return Resource.Layout.dialog_enterpassword;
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

            dialog.FindViewById<TextView>(Resource.Id.lblEnterPasswordPassword).Text = AccountStrings.Password;
            _password = dialog.FindViewById<EditText>(Resource.Id.editTextPassword);
            _password.Hint = AccountStrings.PasswordPlaceholder;

            return dialog;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // Cancelling the dialog does not go through the negative button, so Dismissed is
            // raised here as well; both ways of closing without a password report the same event.
            Dismissed.Raise(this, EventArgs.Empty);
        }

        protected override void OnNegativeButtonClicked(object sender, EventArgs e)
        {
            Dismiss();
            Dismissed.Raise(this, EventArgs.Empty);
        }

        protected override void OnPositiveButtonClicked(object sender, EventArgs e)
        {
            // The text is passed on as typed. An empty field still raises PasswordEntered, and
            // nothing is raised when there are no subscribers.
            Dismiss();
            if (PasswordEntered != null)
                PasswordEntered(this, new PasswordEnteredEventArgs(_password.Text));
        }

        public sealed class PasswordEnteredEventArgs : EventArgs
        {
            public PasswordEnteredEventArgs(string password)
            {
                Password = password;
            }

            public string Password { get; private set; }
        }
    }
}
