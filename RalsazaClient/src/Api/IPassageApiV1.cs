/*
 * Declares the asynchronous passage operations that address locks and keys by id or by DoormanLock
 * and DoormanKey objects, including creating, updating and deleting keys. Each result is either an
 * ErrorResponse or the value.
 */
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralsaza.Client.Api
{
    interface IPassageApiV1
    {
        /// <summary>
        /// GetLocks and GetLockstatus return Either directly, not a Task, so they run
        /// synchronously.
        /// </summary>
        Either<ErrorResponse, IEnumerable<DoormanLock>> GetLocks();
        Either<ErrorResponse, Lockstatus> GetLockstatus(DoormanLock @lock);
        Task<Either<ErrorResponse, IEnumerable<DoormanKey>>> GetKeysAsync();
        Task<Either<ErrorResponse, DoormanKey>> GetKeyAsync(int id);
        Task<Either<ErrorResponse, DoormanKey>> GetServiceKeyAsync(int id);
        Task<Either<ErrorResponse, IEnumerable<DoormanLog>>> GetLogsAsync();
        Task<Either<ErrorResponse, string>> LockAsync(int id);
        Task<Either<ErrorResponse, string>> UnlockAsync(int id);
        Task<Either<ErrorResponse, IEnumerable<JourNumber>>> GetJournumbersAsync();
        Task<Either<ErrorResponse, string>> ActivateAsync(DoormanKey key);
        Task<Either<ErrorResponse, string>> DeactivateAsync(DoormanKey key);
        /// <summary>
        /// CreateAsync and UpdateAsync yield an int on success, while the other key changes yield a
        /// string.
        /// </summary>
        Task<Either<ErrorResponse, int>> CreateAsync(DoormanKey key);
        Task<Either<ErrorResponse, int>> UpdateAsync(DoormanKey key);
        Task<Either<ErrorResponse, string>> DeleteAsync(DoormanKey key);
    }
}
