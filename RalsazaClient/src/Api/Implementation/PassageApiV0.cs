/*
 * Exposes the passage service as a task-based API. Each method wraps the matching synchronous
 * service call in Task.Run, so the call runs on a thread-pool thread. The service's Either result,
 * holding either an error response or the value, comes back unchanged through the task. Activate
 * and deactivate take a KeyInLock and forward only its activate or deactivate URL. That URL is
 * read inside the lambda, so a null key faults the returned task instead of throwing at the call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralsaza.Client.ApiV0.Model.Passage;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Services;

namespace Ralsaza.Client.Api.Implementation {

    internal sealed class PassageApiV0 : IPassageApiV0 {

        private readonly IPassageServiceV0 _service;

        public PassageApiV0(IPassageServiceV0 service) {
            _service = service;
        }

        public Task<Either<ErrorResponse, Lockstatus>> GetLockstatusAsync() {
            return Task.Run(() => _service.GetLockStatus());
        }

        public Task<Either<ErrorResponse, IEnumerable<KeyInLock>>> GetKeysAsync() {
            return Task.Run(() => _service.GetKeys());
        }

        public Task<Either<ErrorResponse, IEnumerable<DoormanLog>>> GetLogsAsync() {
            return Task.Run(() => _service.GetLogs());
        }

        public Task<Either<ErrorResponse, string>> LockAsync() {
            return Task.Run(() => _service.Lock());
        }

        public Task<Either<ErrorResponse, IEnumerable<JourNumber>>> GetJournumbersAsync() {
            return Task.Run(() => _service.GetJourNumbers());
        }

        public Task<Either<ErrorResponse, string>> ActivateAsync(KeyInLock key) {
            return Task.Run(() => _service.Activate(key.ActivateUrl));
        }

        public Task<Either<ErrorResponse, string>> DeactivateAsync(KeyInLock key) {
            return Task.Run(() => _service.Deactivate(key.DeactivateUrl));
        }
    }
}
