/*
 * Signs a user in by chaining Either results: the credentials' pincode, then the normalised server
 * address, then a basic authorization header, then a GET for the Account; the first error ends the
 * chain and is returned. Changing a PIN validates the request against the shared Context, then
 * repeats that sign-in with the new PIN.
 */
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client.Services.Implementation
{
    public sealed class LoginService : Service, ILoginService
    {
        private const string PINCODE_REGEX = "^([0-9]{4})?$";

        public LoginService(IContext context, IHttpService httpService, IPasswordService passwordService)
            : base(context, httpService, passwordService)
        {
        }


        public Either<ErrorResponse, Account> Login(Credentials credentials)
        {
            // The pincode only gates the chain and is not passed to later steps, so a failed
            // pincode returns its error before the server is checked.
            return credentials.Pincode.SelectMany(
                pincode => ValidateAndFormat(credentials.Server),
                (pincode, server) => new {pincode, server}
                )
                .SelectMany(
                    e => GetBasicAuthorizationHeader(credentials.Username, credentials.Password),
                    (e, authorization) => new {e, authorization}
                )
                .SelectMany(
                    e => Get<Account>(e.e.server, e.authorization),
                    (e, account) => account
                );
        }

        public Either<ErrorResponse, Account> ChangePincode(ChangePincodeByPasswordEventArgs args)
        {
            // Server and username come from Context rather than args, and the pincode returned by
            // Validate becomes the pincode of the new credentials.
            return args
                .Validate(Context)
                .SelectMany(
                    pincode => Login(new Credentials(Context.Server, Context.Username, args.Password, pincode)),
                    (pincode, account) => account
                );
        }

        private static Either<ErrorResponse, string> ValidateAndFormat(string server)
        {
            if (string.IsNullOrEmpty(server))
            {
                return GetError<string>(ErrorStrings.CommunicationError,
                                        ErrorStrings.NoServerSupplied);
            }

            if (server.StartsWith("http://"))
            {
                return GetError<string>(ErrorStrings.CommunicationError,
                                                           ErrorStrings.InsecureHttpConnection);
            }

            if (!server.StartsWith("https://"))
            {
                server = string.Format("https://{0}", server);
            }

            if (!server.EndsWith("/"))
            {
                server = string.Format("{0}/", server);
            }

            return server.ToEither<string>();
        }
    }
}
