/*
 * Declares the asynchronous passage operations that take no lock or key id: reading lock status,
 * keys, logs and JourNumber entries, locking, and activating or deactivating a KeyInLock. Each
 * result is either an ErrorResponse or the value.
 */
using Ralsaza.Client.ApiV0.Model.Passage;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralsaza.Client.Api
{
    interface IPassageApiV0
    {
        Task<Either<ErrorResponse, Lockstatus>> GetLockstatusAsync();
        Task<Either<ErrorResponse, IEnumerable<KeyInLock>>> GetKeysAsync();
        Task<Either<ErrorResponse, IEnumerable<DoormanLog>>> GetLogsAsync();
        Task<Either<ErrorResponse, string>> LockAsync();
        Task<Either<ErrorResponse, IEnumerable<JourNumber>>> GetJournumbersAsync();
        Task<Either<ErrorResponse, string>> ActivateAsync(KeyInLock key);
        Task<Either<ErrorResponse, string>> DeactivateAsync(KeyInLock key);
    }
}
