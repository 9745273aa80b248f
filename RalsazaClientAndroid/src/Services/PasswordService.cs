/*
 * Asks the user for a password and blocks until they answer. GetPassword resets its state, posts
 * the dialog's creation to the UI thread, then spins until a dialog handler sets a volatile flag.
 * It returns the entered password, or a PasswordCancellation error if the dialog is dismissed.
 */
using System;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Dialogs;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Services;

namespace Ralsaza.Client.Android.Services
{
    sealed class PasswordService : IPasswordService
    {
        readonly BaseActivity _activity;
        volatile bool _hasSubmittedPassword, _hasCancelled;
        string _password;

        public PasswordService(BaseActivity activity)
        {
            _activity = activity;
        }

        bool HasSubmittedPasswordOrCancelled
        {
            get { return _hasSubmittedPassword || _hasCancelled; }
        }

        /// <summary>
        /// The calling thread busy-waits here until a handler sets a flag; if that thread is the UI
        /// thread itself, the dialog handlers that end the loop cannot run.
        /// </summary>
        public Either<ErrorResponse, string> GetPassword()
        {
            // These are reset before the dialog is posted, so flags left by an earlier request
            // cannot end this wait at once.
            _hasSubmittedPassword = false;
            _hasCancelled = false;
            _password = null;
            _activity.RunOnUiThread(OnAskForPassword);
            while (!HasSubmittedPasswordOrCancelled)
            {
            }
            if (_hasCancelled)
            {
                return new Either<ErrorResponse, string>(new ErrorResponse { ErrorCode = ErrorCodes.PasswordCancellation });
            }
            return (_password).ToEither<string>();
        }

        void OnAskForPassword()
        {
            var d = new EnterPasswordDialog();
            d.PasswordEntered += OnPasswordEntered;
            d.Dismissed += OnDismissed;
            d.Show(_activity.SupportFragmentManager, typeof(EnterPasswordDialog).Name);
        }

        void OnPasswordEntered(object sender, EnterPasswordDialog.PasswordEnteredEventArgs e)
        {
            _password = e.Password;
            _hasSubmittedPassword = true;
        }

        /// <summary>
        /// Any dismissal of the dialog counts as a cancellation.
        /// </summary>
        void OnDismissed(object sender, EventArgs e)
        {
            _password = null;
            _hasCancelled = true;
        }
    }
}
