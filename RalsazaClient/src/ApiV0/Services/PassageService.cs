/*
 * Wraps the door-access API calls as queries that pair a function lookup with a request. Each
 * public method names a function type, GetFunction searches every configured module for it, and
 * the found Function is passed to the base class's Get, GetMany or Post. A missing function
 * becomes an ErrorResponse, and results come back as Either.
 */
using Ralsaza.Client.ApiV0.Model.Passage;
using Ralsaza.Client.Model;
using Newtonsoft.Json;
using System.Linq;
using Ralsaza.Client.Monad;
using System;
using System.Collections.Generic;
using Ralsaza.Client.Services.Implementation;
using Ralsaza.Client.Services;

namespace Ralsaza.Client.ApiV0.Services
{
    public sealed class PassageService : Service, IPassageServiceV0
    {
        private const string MODULE_NAME = "Passage";
        
        public PassageService(IContext context, IHttpService httpService, IPasswordService passwordService) : base(context, httpService, passwordService)
        {
        }

        public Either<ErrorResponse, IEnumerable<DoormanLog>> GetLogs()
        {
            return from function in GetFunction("ListEventLogs")
                   from logs in GetMany<DoormanLog>(function)
                   select logs;
        }

        /// <summary>
        /// Each key returned by ListKeys becomes one KeyInLock per lock it lists, so a key with
        /// three locks yields three entries and a key with no locks yields none.
        /// </summary>
        public Either<ErrorResponse, IEnumerable<KeyInLock>> GetKeys()
        {
            return from function in GetFunction("ListKeys")
                   from keys in GetMany<DoormanKey>(function)
                   select keys.SelectMany(Transform);
        }

        public Either<ErrorResponse, IEnumerable<JourNumber>> GetJourNumbers()
        {
            return from function in GetFunction("GetJourNumbers")
                   from journumbers in GetMany<JourNumber>(function)
                   select journumbers;
        }

        /// <summary>
        /// Only the closed and locked flags of the response are copied into the returned
        /// Lockstatus.
        /// </summary>
        public Either<ErrorResponse, Lockstatus> GetLockStatus()
        {
            return from function in GetFunction("GetLockStatus")
                   from status in Get<DoormanLockStatus>(function)
                   select new Lockstatus { IsClosed = status.IsClosed, IsLocked = status.IsLocked };
        }

        /// <summary>
        /// Lock and Unlock post a null body and return the response text.
        /// </summary>
        public Either<ErrorResponse, string> Lock()
        {
            return from function in GetFunction("Lock")
                   from result in Post<object>(function, null)
                   select result;
        }

        public Either<ErrorResponse, string> Unlock()
        {
            return from function in GetFunction("Unlock")
                   from result in Post<object>(function, null)
                   select result;
        }

        /// <summary>
        /// The caller's URL replaces the configured URL of the ActivateKeys function. Deactivate
        /// does the same with BlockKeys.
        /// </summary>
        public Either<ErrorResponse, string> Activate(string activateUrl)
        {
            return from function in GetFunction("ActivateKeys", activateUrl)
                   from result in Post<object>(function, null)
                   select result;
        }

        public Either<ErrorResponse, string> Deactivate(string deactivateUrl)
        {
            return from function in GetFunction("BlockKeys", deactivateUrl)
                   from result in Post<object>(function, null)
                   select result;
        }

        private static IEnumerable<KeyInLock> Transform(DoormanKey key)
        {
            return key.Locks.Select(keyInLock => new KeyInLock(key, keyInLock));
        }

        /// <summary>
        /// Modules are scanned in order, and each module's functions in order. The first function
        /// whose Type equals functionType exactly is taken, so a duplicate type in a later module
        /// is never used.
        /// </summary>
        private Either<ErrorResponse, Function> GetFunction(string functionType)
        {
            var function = (from e in (from module in Context.Modules
                                       from f in module.Functions
                                       select new { module = module, f = f })
                            where e.f.Type == functionType
                            select e.f).FirstOrDefault();

            // With no match the result is an error such as "Unknown function: 'Lock'".
            if (function == null)
                return new Either<ErrorResponse, Function>(new ErrorResponse { ErrorMessage = string.Format("Unknown function: '{0}'", functionType) });

            return function.ToEither();
        }

        /// <summary>
        /// A new Function is built with the found Type and Access but the given Url, so the entry
        /// held in Context.Modules is not modified.
        /// </summary>
        private Either<ErrorResponse, Function> GetFunction(string functionType, string url)
        {
            return from function in GetFunction(functionType)
                select new Function
                {
                    Type = function.Type,
                    Access = function.Access,
                    Url = url
                };
        }
    }
}
