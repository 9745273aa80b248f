/*
 * Synchronous login by credentials and pincode change by password, each yielding either an
 * ErrorResponse or an Account.
 */
using Ralsaza.Client.Monad;
using Ralsaza.Client.Model;

namespace Ralsaza.Client.Services
{
    public interface ILoginService
    {
        Either<ErrorResponse, Account> Login(Credentials credentials);
        Either<ErrorResponse, Account> ChangePincode(ChangePincodeByPasswordEventArgs args);
    }
}
