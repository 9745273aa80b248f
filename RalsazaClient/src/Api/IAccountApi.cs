/*
 * Declares the asynchronous account operations: logging in with credentials or with a context and
 * pincode, and changing the password or pincode. Each result is either an ErrorResponse or the
 * value.
 */
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using System;
using System.Threading.Tasks;

namespace Ralsaza.Client.Api
{
    interface IAccountApi
    {
        Task<Either<ErrorResponse, Account>> LoginAsync(Credentials credentials);
        Task<Either<ErrorResponse, Account>> LoginAsync(IContext context, String pincode);
        Task<Either<ErrorResponse, Tuple<String, Message>>> ChangePasswordAsync(ChangePasswordEventArgs args);
        Task<Either<ErrorResponse, Tuple<String, Message>>> ChangePincodeAsync(ChangePincodeByPincodeEventArgs args);
        Task<Either<ErrorResponse, Account>> ChangePincodeAsync(ChangePincodeByPasswordEventArgs args);
    }
}
