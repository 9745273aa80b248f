/*
 * A confirmation dialog titled for logout, with no message text, that runs the given action on OK.
 */
using System;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class LogoutDialog : YesOrNoQuestionDialog
    {
        public LogoutDialog(Action logoutAction)
            : base(AccountStrings.Logout, null, logoutAction)
        {
        }

        public LogoutDialog()
        {
        }
    }
}
