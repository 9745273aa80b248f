/*
 * Exposes account operations as tasks. Each public method runs a synchronous login or account
 * service call on the thread pool via Task.Run and returns that call's Either of error or result.
 * The pincode login builds credentials from the stored context, and it only reaches the login
 * service when the given pincode matches the context's pincode.
 */
using System;
using System.Threading.Tasks;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Services;

namespace Ralsaza.Client.Api.Implementation
{
    internal sealed class AccountApi : IAccountApi
    {
        private readonly ILoginService _loginService;
        private readonly IAccountService _accountService;

        public AccountApi(ILoginService loginService, IAccountService accountService)
        {
            _loginService = loginService;
            _accountService = accountService;
        }

        public Task<Either<ErrorResponse, Model.Account>> LoginAsync(Credentials credentials)
        {
            return Task.Run(() => _loginService.Login(credentials));
        }

        public Task<Either<ErrorResponse, Model.Account>> LoginAsync(IContext context, string pincode)
        {
            return Task.Run(() => Login(context, pincode));
        }

        public Task<Either<ErrorResponse, Tuple<string, Message>>> ChangePasswordAsync(ChangePasswordEventArgs args)
        {
            return Task.Run(() => _accountService.ChangePassword(args));
        }

        public Task<Either<ErrorResponse, Tuple<string, Message>>> ChangePincodeAsync(ChangePincodeByPincodeEventArgs args)
        {
            return Task.Run(() => _accountService.ChangePincode(args));
        }

        /// <summary>
        /// Unlike the other pincode change, this overload goes through the login service and yields
        /// an Account rather than a string and Message pair.
        /// </summary>
        public Task<Either<ErrorResponse,Model.Account>> ChangePincodeAsync(ChangePincodeByPasswordEventArgs args)
        {
            return Task.Run(() => _loginService.ChangePincode(args));
        }

        private Either<ErrorResponse, Model.Account> Login(IContext context, string pincode)
        {
            var credentials = new Credentials(context.Server, context.Username, context.SecurityCode, pincode);
            // The pincode is checked locally before any service call. A mismatch yields an
            // ErrorResponse with the wrong-pincode message, so no login request is sent.
            if (pincode != context.Pincode)
            {
                return new Either<ErrorResponse, Model.Account>(new ErrorResponse {ErrorMessage = AccountStrings.WrongPincode});
            }

            return _loginService.Login(credentials);
        }
    }
}
