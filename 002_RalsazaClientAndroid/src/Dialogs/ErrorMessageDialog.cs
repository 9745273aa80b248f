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
