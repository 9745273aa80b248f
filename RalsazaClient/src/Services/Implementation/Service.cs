/*
 * Base class for services that call HTTP endpoints described by a Function, attaching a Basic
 * authorization header chosen per function. Each request method first builds the header. Through
 * SelectMany it then calls the HTTP service only if that step succeeded, so an error from the
 * password prompt is returned as is. Functions marked as needing a password prompt the password
 * service on every call. All others use the context's username and the account's security code.
 */
using System.Collections.Generic;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;

namespace Ralsaza.Client.Services.Implementation {

    public abstract class Service {

        private readonly IContext _context;

        private readonly IHttpService _httpService;

        private readonly IPasswordService _passwordService;

        protected Service(IContext context, IHttpService httpService, IPasswordService passwordService) {
            _context = context;
            _httpService = httpService;
            _passwordService = passwordService;
        }

        protected IContext Context {
            get { return _context; }
        }

        private string Username {
            get { return _context.Username; }
        }

        private string SecurityCode {
            get { return _context.Account.SecurityCode; }
        }

        protected static Either<ErrorResponse, T> GetError<T>(string title, string details) {
            return new Either<ErrorResponse, T>(new ErrorResponse { ErrorMessage = title, DetailedMessage = details });
        }

        /// <summary>
        /// Prefixes "Basic " to the base64 of "username:secret". An empty username or null secret
        /// yields an empty header string rather than an error.
        /// </summary>
        protected static Either<ErrorResponse, string> GetBasicAuthorizationHeader(string username, string passwordOrSecurityCode) {
            return (!string.IsNullOrEmpty(username) && passwordOrSecurityCode != null) ?
                string.Format("Basic {0}", System.Convert.ToBase64String(string.Format("{0}:{1}", username, passwordOrSecurityCode).ToByteArray())).ToEither() :
                string.Empty.ToEither();
        }

        /// <summary>
        /// Sends the given authorization as is, bypassing the function-based header selection.
        /// </summary>
        protected Either<ErrorResponse, T> Get<T>(string url, string authorization) {
            return _httpService.Get<T>(url, authorization);
        }

        /// <summary>
        /// The result selector discards the header and returns only the HTTP result.
        /// </summary>
        protected Either<ErrorResponse, T> Get<T>(Function function) {
            return GetAuthorizationHeader(function).SelectMany(
                        authorization => _httpService.Get<T>(function.Url, authorization),
                        (authorization, result) => result);
        }

        protected Either<ErrorResponse, IEnumerable<T>> GetMany<T>(Function function) {
            return GetAuthorizationHeader(function).SelectMany(
                        authorization => _httpService.GetMany<T>(function.Url, authorization),
                        (authorization, result) => result);
        }

        protected Either<ErrorResponse, string> Put<T>(Function function, T @object) {
            return GetAuthorizationHeader(function).SelectMany(
                authorization => _httpService.Put(function.Url, authorization, @object),
                (authorization, result) => result);
        }

        protected Either<ErrorResponse, string> Delete<T>(Function function, T @object) {
            return GetAuthorizationHeader(function).SelectMany(
                        authorization => _httpService.Delete(function.Url, authorization, @object),
                        (authorization, result) => result);
        }

        protected Either<ErrorResponse, string> Post<T>(Function function, T @object) {
            return GetAuthorizationHeader(function).SelectMany(
                        authorization => _httpService.Post(function.Url, authorization, @object),
                        (authorization, result) => result);
        }

        /// <summary>
        /// Compares Access with the literal "PasswordRequired"; any other value, including null,
        /// falls back to the security code. In the password branch, a successful prompt is mapped
        /// to its header, and a failed prompt passes its error through.
        /// </summary>
        private Either<ErrorResponse, string> GetAuthorizationHeader(Function function) {
            return function.Access == "PasswordRequired" ?
                _passwordService.GetPassword().SelectMany(password => GetBasicAuthorizationHeader(Username, password), (password, authorization) => authorization) :
                GetBasicAuthorizationHeader(Username, SecurityCode);
        }
    }
}
