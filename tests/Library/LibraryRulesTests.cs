/*
 * Calls the library's services directly, with a TestContext and a recording HTTP service, to check
 * their input rules and the Either composition they rely on. Validation failures come back as Left
 * values whose messages are compared with the library's string resources, and RecordingHttp shows
 * which checks stop a call before any request is sent. The PassageService tests use an account
 * with no modules, so a call that passes its checks ends in an unknown-function error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsaza.Client;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Services;
using Ralsaza.Client.Services.Implementation;
using Xunit;
using KeyV1 = Ralsaza.Client.ApiV1.Model.Passage.DoormanKey;

namespace Ralsaza.Tests.Library
{
    public class LibraryRulesTests
    {
        [Fact]
        public void PincodeMustBeExactlyFourDigitsAndLoginStopsBeforeAnyRequest()
        {
            // Pincode is an Either that holds the number only for exactly four digits; five digits
            // or a letter leave it empty.
            Assert.Equal(1234, new Credentials("s", "u", "p", "1234").Pincode.Right);
            Assert.False(new Credentials("s", "u", "p", "12345").Pincode.HasValue);
            Assert.False(new Credentials("s", "u", "p", "12a4").Pincode.HasValue);

            var http = new RecordingHttp();
            // A three-digit pincode is rejected inside Login, and the empty request list shows
            // this happens before the server is contacted.
            var result = new LoginService(new TestContext(), http, null).Login(new Credentials("localhost", "u", "p", "123"));

            Assert.Equal(AccountStrings.PincodeRequirementDescription, result.Left.DetailedMessage);
            Assert.Empty(http.Requests);
        }

        [Fact]
        public void ServerMustBeGivenAndSecure()
        {
            var http = new RecordingHttp();
            var login = new LoginService(new TestContext(), http, null);

            Assert.Equal(ErrorStrings.NoServerSupplied, login.Login(new Credentials("", "u", "p", "1234")).Left.DetailedMessage);
            Assert.Equal(ErrorStrings.InsecureHttpConnection, login.Login(new Credentials("http://door", "u", "p", "1234")).Left.DetailedMessage);
            login.Login(new Credentials("door:5443", "u", "p", "1234"));
            Assert.Equal("GET https://door:5443/ Basic dTpw", Assert.Single(http.Requests));
        }

        [Fact]
        public void ChangePincodeChecksOldNewAndVerify()
        {
            // The stored pincode is 1111; each failing call below breaks one rule only: a wrong
            // old pincode, a new one that is too short, or a verify value that differs.
            var service = new AccountService(new TestContext { Pincode = "1111" }, null, null);

            Assert.Equal(AccountStrings.WrongPincode, service.ChangePincode(new ChangePincodeByPincodeEventArgs("2222", "3333", "3333")).Left.DetailedMessage);
            Assert.Equal(AccountStrings.PincodeRequirementDescription, service.ChangePincode(new ChangePincodeByPincodeEventArgs("1111", "333", "333")).Left.DetailedMessage);
            Assert.Equal(AccountStrings.PincodeConfirmationFailed, service.ChangePincode(new ChangePincodeByPincodeEventArgs("1111", "3333", "4444")).Left.DetailedMessage);
            // Success returns a pair of the new pincode and an informational message.
            var changed = service.ChangePincode(new ChangePincodeByPincodeEventArgs("1111", "3333", "3333")).Right;
            Assert.Equal("3333", changed.Item1);
            Assert.Equal(MessageType.Info, changed.Item2.Type);
        }

        [Fact]
        public void ChangePasswordChecksTheRuleThenSendsTheNewPasswordSignedWithTheCurrentOne()
        {
            var http = new RecordingHttp { Answer = "new-code" };
            // The password rule comes from the account: a regex requiring six or more characters,
            // and its description, which becomes the error text.
            var account = new Account { ChangePasswordUrl = "https://door/password", PasswordRequirementReqexp = "^.{6,}$", PasswordRequirementDescription = "Six or more" };
            var service = new AccountService(new TestContext { Username = "u", Account = account }, http, null);

            Assert.Equal(AccountStrings.NoPasswordSupplied, service.ChangePassword(new ChangePasswordEventArgs("", "secret1", "secret1")).Left.DetailedMessage);
            // "short" has five characters, so the regex fails and the account's own description is
            // returned.
            Assert.Equal("Six or more", service.ChangePassword(new ChangePasswordEventArgs("old", "short", "short")).Left.DetailedMessage);
            Assert.Equal(AccountStrings.VerifyPasswordPlaceholder, service.ChangePassword(new ChangePasswordEventArgs("old", "secret1", "secret2")).Left.DetailedMessage);
            Assert.Empty(http.Requests);

            // Only a valid change posts: the body is the new password, the authorization matches
            // the value login produced for user u and password p, and Item1 is the server's
            // answer.
            Assert.Equal("new-code", service.ChangePassword(new ChangePasswordEventArgs("p", "secret1", "secret1")).Right.Item1);
            Assert.Equal("POST https://door/password Basic dTpw secret1", Assert.Single(http.Requests));
        }

        [Fact]
        public void EitherChainStopsAtItsFirstError()
        {
            var calls = 0;
            Func<int, Either<ErrorResponse, int>> next = x => { calls++; return (x + 1).ToEither(); };

            // The chain starts from a Left, so next is never called and the first error passes
            // through unchanged.
            var failed = from a in new Either<ErrorResponse, int>(new ErrorResponse("first", null))
                         from b in next(a)
                         select b;
            // 1 goes to next, giving 2, and select makes 20; calls ends at 1 because only this
            // chain reached next.
            var passed = from a in 1.ToEither() from b in next(a) select b * 10;

            Assert.Equal("first", failed.Left.ErrorMessage);
            Assert.Equal(20, passed.Right);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void EnumerableSelectManyKeepsEachResultAndRunsOnce()
        {
            var calls = 0;
            // Unlike the chained form, this SelectMany runs the function for every item and keeps
            // each Either: item 1 gives an error, item 2 gives 2.
            var results = new[] { 1, 2 }.SelectMany(x => { calls++; return x == 1 ? new Either<ErrorResponse, int>(new ErrorResponse()) : x.ToEither(); }).Right;

            Assert.Equal(new[] { false, true }, results.Select(r => r.HasValue));
            Assert.Equal(2, results.First(r => r.HasValue).Right);
            // The results are enumerated twice above, yet calls stays at 2, so the function ran
            // once per item.
            Assert.Equal(2, calls);
        }

        [Fact]
        public void UnknownFunctionIsNamedInTheError()
        {
            // No modules are listed, so every function lookup fails and the error names the
            // missing function.
            var context = new TestContext { Account = new Account { Modules = new Module[0] } };

            Assert.Equal("Unknown function: 'Lock'", new Ralsaza.Client.ApiV0.Services.PassageService(context, null, null).Lock().Left.ErrorMessage);
            Assert.Equal("Unknown function: 'ListKeys'", new Ralsaza.Client.ApiV1.Services.PassageService(context, null, null).GetKeys().Left.ErrorMessage);
        }

        [Fact]
        public void KeyChangesCheckDatesAndDigitsFirst()
        {
            var context = new TestContext { Account = new Account { Modules = new Module[0] } };
            var service = new Ralsaza.Client.ApiV1.Services.PassageService(context, null, null);

            // A code whose start is tomorrow fails activation, with the not-yet message as its
            // detail.
            var notYet = service.Activate(new KeyV1 { Type = KeyType.Code, Start = DateTime.UtcNow.AddDays(1) }).Left;
            Assert.Equal(PassageStrings.KeyActivationFailed, notYet.ErrorMessage);
            Assert.Equal(PassageStrings.CodeIsNotAvailableYet, notYet.DetailedMessage);
            Assert.Equal(PassageStrings.KeyIsNotAvailableAnymore, service.Deactivate(new KeyV1 { Type = KeyType.Key, End = DateTime.UtcNow.AddDays(-1) }).Left.DetailedMessage);

            // A Code key needs a six-digit value and a plain Key a four-digit one, so 12345 fails
            // both before any function lookup.
            Assert.Equal(PassageStrings.UsercodeMustBe6Digits, service.Create(new KeyV1 { Type = KeyType.Code, Code = new Ralsaza.Client.ApiV1.Model.Passage.Code { Value = "12345" } }).Left.DetailedMessage);
            Assert.Equal(PassageStrings.PincodeMustBe4Digits, service.Update(new KeyV1 { Type = KeyType.Key, Code = new Ralsaza.Client.ApiV1.Model.Passage.Code { Value = "12345" } }).Left.DetailedMessage);
            // A six-digit code passes the check and reaches the function lookup.
            Assert.Equal("Unknown function: 'CreateUsercode'", service.Create(new KeyV1 { Type = KeyType.Code, Code = new Ralsaza.Client.ApiV1.Model.Passage.Code { Value = "123456" } }).Left.ErrorMessage);
        }

        /// <summary>
        /// Records each GET and POST as one line of method, URL, authorization and, for POST, the
        /// body; the other verbs throw, so a test that reaches them fails.
        /// </summary>
        private sealed class RecordingHttp : IHttpService
        {
            public readonly List<string> Requests = new List<string>();
            public string Answer = "";

            /// <summary>
            /// Always answers success with the default value of T.
            /// </summary>
            public Either<ErrorResponse, T> Get<T>(string url, string authorization)
            {
                Requests.Add("GET " + url + " " + authorization);
                return default(T).ToEither();
            }

            public Either<ErrorResponse, IEnumerable<T>> GetMany<T>(string url, string authorization)
            {
                throw new NotSupportedException();
            }

            public Either<ErrorResponse, string> Put<T>(string url, string authorization, T @object)
            {
                throw new NotSupportedException();
            }

            public Either<ErrorResponse, string> Delete<T>(string url, string authorization, T @object)
            {
                throw new NotSupportedException();
            }

            public Either<ErrorResponse, string> Post<T>(string url, string authorization, T @object)
            {
                Requests.Add("POST " + url + " " + authorization + " " + @object);
                // Returns Answer as the success value, which is what ChangePassword passes back in
                // Item1.
                return Answer.ToEither();
            }
        }
    }
}
