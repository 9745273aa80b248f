/*
 * Shows a Message's title and body in an alert whose single OK button closes it. The message is
 * kept only in a field, so an instance the fragment manager recreates through the parameterless
 * constructor has none and dismisses itself in OnCreate.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class ErrorMessageDialog : global::Android.Support.V4.App.DialogFragment
    {
        private readonly Message _message;

        public ErrorMessageDialog(Message message)
        {
            _message = message;
        }

        /// <summary>
        /// Used by the fragment manager when it restores the dialog; the message is lost then, so the dialog closes.
        /// </summary>
        public ErrorMessageDialog()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A null message means the instance was recreated without its content, so the dialog
            // closes instead of showing.
            if (_message == null)
            {
                Dismiss();
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new AlertDialog.Builder(Activity)
                .SetTitle(_message.Title)
                .SetMessage(_message.Body)
                .SetPositiveButton(Strings.Ok, OnOkClicked)
                .Create();
        }

        private void OnOkClicked(object sender, DialogClickEventArgs e)
        {
            Dismiss();
        }
    }
}
