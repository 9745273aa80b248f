/*
 * Wraps the door-access module's remote functions so that each public call returns an Either
 * holding either an ErrorResponse or the result. A call first resolves a function by its type name
 * from the context's modules. It may keep that function's URL, replace it with one taken from the
 * lock, or append an id to it. The function is then passed to the Get, GetMany, Post, Put or
 * Delete helpers. The steps are chained with SelectMany, and key changes place a local date or
 * digit check first in the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Services;
using Ralsaza.Client.Services.Implementation;
using KeyType = Ralsaza.Client.Model.KeyType;

namespace Ralsaza.Client.ApiV1.Services
{
    public sealed class PassageService : Service, IPassageServiceV1
    {
        private const string MODULE_NAME = "Passage";

        public PassageService(IContext context, IHttpService httpService, IPasswordService passwordService)
            : base(context, httpService, passwordService)
        {
        }

        public Either<ErrorResponse, IEnumerable<DoormanLock>> GetLocks()
        {
            return GetFunction("ListLocks").SelectMany(f => GetMany<DoormanLock>(f), (f, locks) => locks);
        }

        public Either<ErrorResponse, IEnumerable<DoormanLog>> GetLogs()
        {
            return GetFunction("ListEventLogs").SelectMany(f => GetMany<DoormanLog>(f), (f, logs) => logs);
        }

        public Either<ErrorResponse, IEnumerable<DoormanKey>> GetKeys()
        {
            return GetFunction("ListKeys").SelectMany(f => GetMany<DoormanKey>(f), (f, keys) => keys);
        }

        /// <summary>
        /// The URL becomes the ListKeys URL plus a slash and the id, so one key is read instead of
        /// the whole list.
        /// </summary>
        public Either<ErrorResponse, DoormanKey> GetKey(int id)
        {
            return GetFunctionWithAppend("ListKeys", id).SelectMany(f => Get<DoormanKey>(f), (f, key) => key);
        }

        public Either<ErrorResponse, DoormanKey> GetServiceKey(int id)
        {
            return GetFunctionWithAppend("ListServiceKeys", id).SelectMany(f => Get<DoormanKey>(f), (f, key) => key);
        }

        public Either<ErrorResponse, IEnumerable<JourNumber>> GetJourNumbers()
        {
            return GetFunction("GetJourNumbers").SelectMany(f => GetMany<JourNumber>(f), (f, journumbers) => journumbers);
        }

        /// <summary>
        /// Type and Access come from the configured GetLockStatus and GetBatteryLevel functions,
        /// but the URLs come from this lock's StatusUrl and BatteryStatusUrl. Both functions are
        /// resolved before the status is read, and the battery is read last. The lock's Id, the
        /// status and the battery level are then joined into one Lockstatus.
        /// </summary>
        public Either<ErrorResponse, Lockstatus> GetLockStatus(DoormanLock @lock)
        {
            return GetFunction("GetLockStatus", @lock.StatusUrl)
                .SelectMany(fStatus => GetFunction("GetBatteryLevel", @lock.BatteryStatusUrl), (fStatus, fBattery) => new { fStatus, fBattery })
                .SelectMany(e => Get<DoormanLockStatus>(e.fStatus), (e, lockstatus) => new { e, lockstatus })
                .SelectMany(e => Get<DoormanBatteryStatus>(e.e.fBattery), (e, batterystatus) => new Lockstatus(@lock.Id, e.lockstatus, batterystatus));
        }

        public Either<ErrorResponse, string> Lock(int id)
        {
            return GetFunction("Lock")
                .SelectMany(f => Post(f, id), (f, result) => result);
        }

        public Either<ErrorResponse, string> Unlock(int id)
        {
            return GetFunction("Unlock")
                .SelectMany(f => Post(f, id), (f, result) => result);
        }

        /// <summary>
        /// The validity-date check comes first, so an expired key gets a KeyActivationFailed error
        /// from that check. Only key.Id is posted, not the whole key.
        /// </summary>
        public Either<ErrorResponse, string> Activate(DoormanKey key)
        {
            return VerifyKeyIsAvailableNow(PassageStrings.KeyActivationFailed, key)
                .SelectMany(_ => GetFunction("ActivateKeys"), (e, f) => new { e, f })
                .SelectMany(e => Post(e.f, key.Id), (e, result) => result);
        }

        public Either<ErrorResponse, string> Deactivate(DoormanKey key)
        {
            return VerifyKeyIsAvailableNow(PassageStrings.KeyDeactivationFailed, key)
                .SelectMany(_ => GetFunction("BlockKeys"), (e, f) => new { e, f })
                .SelectMany(e => Post(e.f, key.Id), (e, result) => result);
        }

        /// <summary>
        /// The whole key is posted, and the response text is read with int.Parse, so the response
        /// must be a plain integer string.
        /// </summary>
        public Either<ErrorResponse, int> Create(DoormanKey key)
        {
            return VerifyCodeContainsCorrectNumberOfDigits(key)
                .SelectMany(_ => GetFunction("CreateUsercode"), (e, f) => new { e, f })
                .SelectMany(e => Post(e.f, key), (e, result) => int.Parse(result));
        }

        /// <summary>
        /// Has the same digit check as Create, but sends the key with Put.
        /// </summary>
        public Either<ErrorResponse, int> Update(DoormanKey key)
        {
            return VerifyCodeContainsCorrectNumberOfDigits(key)
                .SelectMany(_ => GetFunction("UpdateKey"), (e, f) => new { e, f })
                .SelectMany(e => Put(e.f, key), (e, result) => int.Parse(result));
        }

        /// <summary>
        /// Runs no date or digit check before the delete request.
        /// </summary>
        public Either<ErrorResponse, string> Delete(DoormanKey key)
        {
            return GetFunction("DeleteKey").SelectMany(f => Delete(f, key), (f, result) => result);
        }

        /// <summary>
        /// A null Start or End leaves that side open. For example, a Start one day after
        /// DateTime.UtcNow gives the "not available yet" message. Keys of type Code get the code
        /// wording, and other keys get the key wording. On success the value is null, because
        /// callers only look at which side of the Either is set.
        /// </summary>
        private Either<ErrorResponse, object> VerifyKeyIsAvailableNow(string errorTitle, DoormanKey key)
        {
            if (key.Start != null && key.Start > DateTime.UtcNow)
            {
                return new Either<ErrorResponse, object>(new ErrorResponse()
                {
                    ErrorMessage = errorTitle,
                    DetailedMessage = key.Type == KeyType.Code ? PassageStrings.CodeIsNotAvailableYet : PassageStrings.KeyIsNotAvailableYet
                });
            }
            if (key.End != null && key.End < DateTime.UtcNow)
            {
                return new Either<ErrorResponse, object>(new ErrorResponse()
                {
                    ErrorMessage = errorTitle,
                    DetailedMessage = key.Type == KeyType.Code ? PassageStrings.CodeIsNotAvailableAnymore : PassageStrings.KeyIsNotAvailableAnymore
                });
            }
            return new Either<ErrorResponse, object>(null);
        }

        private Either<ErrorResponse, object> VerifyCodeContainsCorrectNumberOfDigits(DoormanKey key)
        {
            // Code-type keys must be exactly six digits, and every other type must be exactly
            // four. A null Code, or a null Code.Value, passes both checks. For example, "12345"
            // fails for a Code key, while "1234" passes for any other type.
            if (key.Type == KeyType.Code)
            {
                if (key.Code != null
                    && key.Code.Value != null
                    && !System.Text.RegularExpressions.Regex.IsMatch(key.Code.Value, "^\\d{6}$"))
                    return new Either<ErrorResponse, object>(new ErrorResponse()
                    {
                        ErrorMessage = Strings.Error,
                        DetailedMessage = PassageStrings.UsercodeMustBe6Digits
                    });
            }
            else if (key.Code != null
                     && key.Code.Value != null
                     && !System.Text.RegularExpressions.Regex.IsMatch(key.Code.Value, "^\\d{4}$"))
            {
                return new Either<ErrorResponse, object>(new ErrorResponse()
                {
                    ErrorMessage = Strings.Error,
                    DetailedMessage = PassageStrings.PincodeMustBe4Digits
                });
            }
            return new Either<ErrorResponse, object>(null);
        }

        /// <summary>
        /// Functions from all modules are flattened and matched by Type alone, whatever module they
        /// belong to. If two functions share a Type, the first in module order wins. If none match,
        /// the error message names the type that was asked for.
        /// </summary>
        private Either<ErrorResponse, Function> GetFunction(string functionType)
        {
            var func =
                Context.Modules.SelectMany(module => module.Functions, (module, f) => new {module, f})
                    .Where(e => e.f.Type == functionType)
                    .Select(e => e.f)
                    .FirstOrDefault();
            if (func != null) return func.ToEither();
            return new Either<ErrorResponse, Function>(new ErrorResponse()
            {
                ErrorMessage = string.Format("Unknown function: '{0}'", functionType)
            });
        }

        /// <summary>
        /// Keeps the found function's Type and Access but swaps in the given URL, in a new Function
        /// object.
        /// </summary>
        private Either<ErrorResponse, Function> GetFunction(string functionType, string url)
        {
            return GetFunction(functionType)
                .Select(function => new Function() {Type = function.Type, Access = function.Access, Url = url});
        }

        /// <summary>
        /// The object is formatted onto the end of the URL after a slash. For example, a URL ending
        /// in "keys" with the object 12 gives "keys/12".
        /// </summary>
        private Either<ErrorResponse, Function> GetFunctionWithAppend<T>(string functionType, T @object)
        {
            return GetFunction(functionType)
                .Select(
                    function =>
                        new Function()
                        {
                            Type = function.Type,
                            Access = function.Access,
                            Url = string.Format("{0}/{1}", function.Url, @object)
                        });
        }
    }
}
