/*
 * Synchronous password change and pincode-by-pincode change, each yielding either an ErrorResponse
 * or a pair of a string and a Message.
 */
using Ralsaza.Client.Monad;
using Ralsaza.Client.Model;
using System;

namespace Ralsaza.Client.Services
{
    public interface IAccountService
    {
        Either<ErrorResponse, Tuple<String, Message>> ChangePassword(ChangePasswordEventArgs args);
        Either<ErrorResponse, Tuple<String, Message>> ChangePincode(ChangePincodeByPincodeEventArgs args);
    }
}
