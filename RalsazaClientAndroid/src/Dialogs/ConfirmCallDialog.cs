/*
 * Asks the user to confirm a call, then runs the supplied action with the stored number. The
 * two-argument constructor is the normal entry point. Cancel only dismisses the dialog, while Dial
 * runs the action and then dismisses.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class ConfirmCallDialog : global::Android.Support.V4.App.DialogFragment
    {
        private readonly string _journumber;
        private readonly Action<string> _callAction;

        public ConfirmCallDialog(string journumber, Action<string> callAction)
        {
            _journumber = journumber;
            _callAction = callAction;
        }

        /// <summary>
        /// Used by the fragment manager when it restores the dialog; the call action is lost then, so the dialog closes.
        /// </summary>
        public ConfirmCallDialog()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A restored instance has no action, so it closes at once instead of showing a Dial
            // button with nothing to run.
            if (_callAction == null)
            {
                Dismiss();
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
			return new AlertDialog.Builder(Activity)
				.SetTitle(Strings.DialQuestion)
				.SetMessage(Strings.DialJournumber)
				.SetNegativeButton(Strings.Cancel, OnCancelClicked)
				.SetPositiveButton(Strings.Dial, OnConfirmClicked)
				.Create();
        }

        private void OnCancelClicked(object sender, DialogClickEventArgs e)
        {
            Dismiss();
        }

        private void OnConfirmClicked(object sender, DialogClickEventArgs e)
        {
            // The number passed is the one given at construction, not any text from the dialog.
            _callAction(_journumber);
            Dismiss();
        }
    }
}
