/*
 * Forms a thin asynchronous layer over a passage service. Lock, key, log and journal-number
 * operations are forwarded one-to-one to the service. Their Either results, with an ErrorResponse
 * on the error side, are passed back unchanged. Most methods wrap the blocking service call in
 * Task.Run so it runs on a thread pool thread. GetLocks and GetLockstatus are the exceptions and
 * run on the caller's thread. The class holds no state besides the injected service.
 */
using System.Collections.Generic;
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Model;
using Ralsaza.Client.Services;
using System.Threading.Tasks;

namespace Ralsaza.Client.Api.Implementation
{
    internal sealed class PassageApiV1 : IPassageApiV1
    {
        private readonly IPassageServiceV1 _service;

        public PassageApiV1(IPassageServiceV1 service)
        {
            _service = service;
        }

        /// <summary>
        /// This call is synchronous, so a slow service call blocks the caller until it returns.
        /// </summary>
        public Either<ErrorResponse, IEnumerable<DoormanLock>> GetLocks()
        {
            return _service.GetLocks();
        }

        public Either<ErrorResponse, Lockstatus> GetLockstatus(DoormanLock @lock)
        {
            return _service.GetLockStatus(@lock);
        }

        public Task<Either<ErrorResponse, IEnumerable<DoormanKey>>> GetKeysAsync()
        {
            return Task.Run(() => _service.GetKeys());
        }

        public Task<Either<ErrorResponse,DoormanKey>> GetKeyAsync(int id)
        {
            return Task.Run(() => _service.GetKey(id));
        }

        public Task<Either<ErrorResponse, DoormanKey>> GetServiceKeyAsync(int id)
        {
            return Task.Run(() => _service.GetServiceKey(id));
        }

        public Task<Either<ErrorResponse, IEnumerable<DoormanLog>>> GetLogsAsync()
        {
            return Task.Run(() => _service.GetLogs());
        }

        /// <summary>
        /// Lock and Unlock pass the numeric id straight to the service with no checks here, and
        /// they return the service's string result.
        /// </summary>
        public Task<Either<ErrorResponse, string>> LockAsync(int id)
        {
            return Task.Run(() => _service.Lock(id));
        }

        public Task<Either<ErrorResponse, string>> UnlockAsync(int id)
        {
            return Task.Run(() => _service.Unlock(id));
        }

        public Task<Either<ErrorResponse, IEnumerable<JourNumber>>> GetJournumbersAsync()
        {
            return Task.Run(() => _service.GetJourNumbers());
        }

        public Task<Either<ErrorResponse, string>> ActivateAsync(DoormanKey key)
        {
            return Task.Run(() => _service.Activate(key));
        }

        public Task<Either<ErrorResponse, string>> DeactivateAsync(DoormanKey key)
        {
            return Task.Run(() => _service.Deactivate(key));
        }

        /// <summary>
        /// Create and Update return an int from the service, while Activate, Deactivate and Delete
        /// return a string.
        /// </summary>
        public Task<Either<ErrorResponse, int>> CreateAsync(DoormanKey key)
        {
            return Task.Run(() => _service.Create(key));
        }

        public Task<Either<ErrorResponse, int>> UpdateAsync(DoormanKey key)
        {
            return Task.Run(() => _service.Update(key));
        }

        public Task<Either<ErrorResponse, string>> DeleteAsync(DoormanKey key)
        {
            return Task.Run(() => _service.Delete(key));
        }
    }
}
