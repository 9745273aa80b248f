/*
 * Carries the old, new and repeated PIN from a form and validates them against the PIN stored in
 * the context.
 */
using System;
using System.Text.RegularExpressions;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client {

    public sealed class ChangePincodeByPincodeEventArgs : EventArgs {
        /// <summary>
        /// Exactly four ASCII digits, such as "0042"; "42" and "12345" both fail.
        /// </summary>
        private const string PINCODE_REGEX = "^[0-9]{4}$";

        private readonly string _oldPincode;
        private readonly string _newPincode;
        private readonly string _verifyPincode;

        public ChangePincodeByPincodeEventArgs(string oldPincode, string newPincode, string verifyPincode) {
            _oldPincode = oldPincode;
            _newPincode = newPincode;
            _verifyPincode = verifyPincode;
        }

        public string OldPincode {
            get { return _oldPincode; }
        }

        public string NewPincode {
            get { return _newPincode; }
        }

        public string VerifyPincode {
            get { return _verifyPincode; }
        }

        internal Either<ErrorResponse, string> Validate(IContext context) {
            return
                OldPincode != context.Pincode ?
                    new Either<ErrorResponse, string>(new ErrorResponse(AccountStrings.PincodeUpdateTitle, AccountStrings.WrongPincode)) :
                NewPincode == null || !Regex.IsMatch(NewPincode, PINCODE_REGEX) ?
                    new Either<ErrorResponse, string>(new ErrorResponse(AccountStrings.PincodeUpdateTitle, AccountStrings.PincodeRequirementDescription)) :
                NewPincode != VerifyPincode ?
                    new Either<ErrorResponse, string>(new ErrorResponse(AccountStrings.PincodeUpdateTitle, AccountStrings.PincodeConfirmationFailed)) :
                    NewPincode.ToEither();
        }
    }
}
