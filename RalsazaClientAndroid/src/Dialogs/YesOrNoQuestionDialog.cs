/*
 * Asks a question with Cancel and OK buttons and runs the supplied action only when OK is pressed.
 * Title, question and action are kept only in fields. An instance the fragment manager recreates
 * through the parameterless constructor therefore has no action, and it dismisses itself in
 * OnCreate instead of showing an OK button that would do nothing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Ralsaza.Client.Android.Dialogs
{
    class YesOrNoQuestionDialog : global::Android.Support.V4.App.DialogFragment
    {
        private readonly string _title;
        private readonly string _question;
        private readonly Action _yesAction;

        public YesOrNoQuestionDialog(string title, string question, Action yesAction)
        {
            _title = title;
            _question = question;
            _yesAction = yesAction;
        }

        /// <summary>
        /// Used by the fragment manager when it restores the dialog; the action is lost then, so the dialog closes.
        /// </summary>
        public YesOrNoQuestionDialog()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A null action marks an instance recreated without its arguments, so the dialog
            // closes.
            if (_yesAction == null)
            {
                Dismiss();
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new AlertDialog.Builder(Activity)
                .SetTitle(_title)
                .SetMessage(_question)
                .SetNegativeButton(Strings.Cancel, OnNoClicked)
                .SetPositiveButton(Strings.Ok, OnYesClicked)
                .Create();
        }

        private void OnNoClicked(object sender, DialogClickEventArgs e)
        {
            Dismiss();
        }

        private void OnYesClicked(object sender, DialogClickEventArgs e)
        {
            // Dismiss is called before the action, so the dialog is already closing when the
            // action runs, for example the logout in LogoutDialog.
            Dismiss();
            _yesAction();
        }
    }
}
