using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class LogoutDialog : global::Android.Support.V4.App.DialogFragment
    {
        private readonly Action _logoutAction;

        public LogoutDialog(Action logoutAction)
        {
            _logoutAction = logoutAction;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new AlertDialog.Builder(Activity)
                .SetTitle(AccountStrings.Logout)
                .SetNegativeButton(Strings.Cancel, OnCancelClicked)
                .SetPositiveButton(AccountStrings.Logout, OnLogoutClicked)
                .Create();
        }

        private void OnCancelClicked(object sender, DialogClickEventArgs e)
        {
            Dismiss();
        }

        private void OnLogoutClicked(object sender, DialogClickEventArgs e)
        {
            Dismiss();
            _logoutAction();
        }
    }
}
