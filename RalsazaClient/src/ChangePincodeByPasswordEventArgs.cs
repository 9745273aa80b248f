/*
 * Carries a password and a new pincode entered twice, and validates them into either the new
 * pincode or an error titled for pincode updates. The checks run in order and stop at the first
 * failure: blank password, then pincode format, then a mismatch between the two entries.
 */
using System;
using System.Text.RegularExpressions;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client {

    public sealed class ChangePincodeByPasswordEventArgs : EventArgs {
        /// <summary>
        /// Matches exactly four digits or an empty string; Validate rejects empty input separately,
        /// so only four digits pass.
        /// </summary>
        private const string PINCODE_REGEX = "^([0-9]{4})?$";

        private readonly string _password;
        private readonly string _newPincode;
        private readonly string _verifyPincode;

        public ChangePincodeByPasswordEventArgs(string password, string newPincode, string verifyPincode) {
            _password = password;
            _newPincode = newPincode;
            _verifyPincode = verifyPincode;
        }

        public string Password {
            get { return _password; }
        }

        public string NewPincode {
            get { return _newPincode; }
        }

        public string VerifyPincode {
            get { return _verifyPincode; }
        }

        /// <summary>
        /// For example, a non-blank password with "0123" entered twice returns "0123", while "0123"
        /// against "0124" returns the confirmation error.
        /// </summary>
        internal Either<ErrorResponse, string> Validate(IContext context) {
            return
                string.IsNullOrWhiteSpace(Password) ?
                    GetError<string>(AccountStrings.PincodeUpdateTitle, AccountStrings.NoPasswordSupplied) :
                string.IsNullOrEmpty(NewPincode) || !Regex.IsMatch(NewPincode, PINCODE_REGEX) ?
                    GetError<string>(AccountStrings.PincodeUpdateTitle, AccountStrings.PincodeRequirementDescription) :
                NewPincode != VerifyPincode ?
                    GetError<string>(AccountStrings.PincodeUpdateTitle, AccountStrings.PincodeConfirmationFailed) :
                    NewPincode.ToEither();
        }

        private static Either<ErrorResponse, T> GetError<T>(string title, string details) {
            return new Either<ErrorResponse, T>(new ErrorResponse { ErrorMessage = title, DetailedMessage = details });
        }
    }
}
