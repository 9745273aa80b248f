/*
 * Carries the three password fields from a change-password form and checks them against the
 * signed-in account before the account service sends anything.
 */
using System;
using System.Text.RegularExpressions;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client {

    public sealed class ChangePasswordEventArgs : EventArgs {
        private readonly string _currentPassword;
        private readonly string _newPassword;
        private readonly string _verifyPassword;

        public ChangePasswordEventArgs(string currentPassword, string newPassword, string verifyPassword) {
            _currentPassword = currentPassword;
            _newPassword = newPassword;
            _verifyPassword = verifyPassword;
        }

        public string CurrentPassword {
            get { return _currentPassword; }
        }

        public string NewPassword {
            get { return _newPassword; }
        }

        public string VerifyPassword {
            get { return _verifyPassword; }
        }

        /// <summary>
        /// The new password must match the account's password rule, when it has one.
        /// </summary>
        internal Either<ErrorResponse, string> Validate(IContext context) {
            var account = context.Account;
            // Checks run in order and the first failure is returned: a blank current password,
            // then a missing new password or one the account's pattern rejects, then a mismatched
            // confirmation. On success the new password is the Right value.
            return
                string.IsNullOrWhiteSpace(CurrentPassword) ?
                    new Either<ErrorResponse, string>(new ErrorResponse(AccountStrings.ChangePassword, AccountStrings.NoPasswordSupplied)) :
                NewPassword == null || (!string.IsNullOrEmpty(account.PasswordRequirementReqexp) && !Regex.IsMatch(NewPassword, account.PasswordRequirementReqexp)) ?
                    new Either<ErrorResponse, string>(new ErrorResponse(AccountStrings.ChangePassword, account.PasswordRequirementDescription)) :
                NewPassword != VerifyPassword ?
                    new Either<ErrorResponse, string>(new ErrorResponse(AccountStrings.ChangePassword, AccountStrings.VerifyPasswordPlaceholder)) :
                    NewPassword.ToEither();
        }
    }
}
