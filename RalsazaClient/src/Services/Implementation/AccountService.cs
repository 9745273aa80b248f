using System;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client.Services.Implementation
{
    public sealed class AccountService : Service, IAccountService
    {
        private readonly IHttpService _httpService;

        public AccountService(IContext context, IHttpService httpService, IPasswordService passwordService)
            : base(context, httpService, passwordService)
        {
            _httpService = httpService;
        }

        /// <summary>
        /// Sends the new password, signed in with the current one, to the account's change-password URL;
        /// the answer is the account's new security code.
        /// </summary>
        public Either<ErrorResponse, Tuple<string, Message>> ChangePassword(ChangePasswordEventArgs args)
        {
            return args
                .Validate(Context)
                .SelectMany(
                    password => GetBasicAuthorizationHeader(Context.Username, args.CurrentPassword),
                    (password, authorization) => new {password, authorization}
                )
                .SelectMany(
                    e => _httpService.Post(Context.Account.ChangePasswordUrl, e.authorization, e.password),
                    (e, securityCode) => Tuple.Create(securityCode, new Message(MessageType.Info, AccountStrings.ChangePassword, string.Empty))
                );
        }

        /// <summary>
        /// The PIN lives on the phone, so nothing is sent.
        /// </summary>
        public Either<ErrorResponse, Tuple<string, Message>> ChangePincode(ChangePincodeByPincodeEventArgs args)
        {
            return args
                .Validate(Context)
                .Select(pincode => Tuple.Create(pincode, new Message(MessageType.Info, AccountStrings.PincodeUpdateTitle, AccountStrings.PincodeUpdated)));
        }
    }
}
