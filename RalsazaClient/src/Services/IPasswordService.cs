/*
 * Fetches a password, yielding either it or an ErrorResponse.
 */
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client.Services
{
    public interface IPasswordService
    {
        Either<ErrorResponse, string> GetPassword();
    }
}
