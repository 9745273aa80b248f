/*
 * Holds what the user typed at login and exposes the PIN only after checking its format.
 */
using System.Text.RegularExpressions;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client.Model
{
    public sealed class Credentials
    {
        /// <summary>
        /// Kept as raw text and validated on each read of Pincode.
        /// </summary>
        private readonly string _pincode;

        public Credentials(string server, string username, string password, string pincode)
        {
            Server = server;
            Username = username;
            Password = password;
            _pincode = pincode;
        }

        public string Server { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }

        /// <summary>
        /// The PIN as a number; anything but exactly four digits is an error.
        /// </summary>
        public Either<ErrorResponse, int> Pincode
        {
            get
            {
                // The pattern guarantees that int.Parse succeeds. "0042" yields 42, so the leading
                // zeros are lost here and restored by Login.
                return _pincode != null && Regex.IsMatch(_pincode, "^[0-9]{4}$")
                    ? int.Parse(_pincode).ToEither()
                    : new Either<ErrorResponse, int>(new ErrorResponse(AccountStrings.Pincode, AccountStrings.PincodeRequirementDescription));
            }
        }
    }
}
