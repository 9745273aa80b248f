/*
 * Synchronous passage services for both API versions; every call yields either an ErrorResponse or
 * its result.
 */
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using System.Collections.Generic;

namespace Ralsaza.Client.Services
{
    /// <summary>
    /// Version 0 uses no lock or key ids, and it offers an Unlock call beside Lock.
    /// </summary>
    public interface IPassageServiceV0
    {
        Either<ErrorResponse, IEnumerable<ApiV0.Model.Passage.DoormanLog>> GetLogs();
        Either<ErrorResponse, IEnumerable<ApiV0.Model.Passage.KeyInLock>> GetKeys();
        Either<ErrorResponse, IEnumerable<ApiV0.Model.Passage.JourNumber>> GetJourNumbers();
        Either<ErrorResponse, ApiV0.Model.Passage.Lockstatus> GetLockStatus();
        Either<ErrorResponse, string> Lock();
        Either<ErrorResponse, string> Unlock();
        /// <summary>
        /// Activate and Deactivate take a URL string, not a KeyInLock object.
        /// </summary>
        Either<ErrorResponse, string> Activate(string activateUrl);
        Either<ErrorResponse, string> Deactivate(string deactivateUrl);
    }

    /// <summary>
    /// Version 1 addresses locks by id or DoormanLock and keys by id or DoormanKey, and adds
    /// creating, updating and deleting keys.
    /// </summary>
    public interface IPassageServiceV1
    {
        Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.DoormanLock>> GetLocks();
        Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.DoormanKey>> GetKeys();
        Either<ErrorResponse, ApiV1.Model.Passage.DoormanKey> GetKey(int id);
        Either<ErrorResponse, ApiV1.Model.Passage.DoormanKey> GetServiceKey(int id);
        Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.DoormanLog>> GetLogs();
        Either<ErrorResponse, IEnumerable<ApiV1.Model.Passage.JourNumber>> GetJourNumbers();
        /// <summary>
        /// Status is read per lock, from a DoormanLock such as one returned by GetLocks.
        /// </summary>
        Either<ErrorResponse, ApiV1.Model.Passage.Lockstatus> GetLockStatus(ApiV1.Model.Passage.DoormanLock @lock);
        Either<ErrorResponse, string> Lock(int id);
        Either<ErrorResponse, string> Unlock(int id);
        Either<ErrorResponse, string> Activate(ApiV1.Model.Passage.DoormanKey key);
        Either<ErrorResponse, string> Deactivate(ApiV1.Model.Passage.DoormanKey key);
        /// <summary>
        /// Create and Update yield an int on success, while Activate, Deactivate and Delete yield a
        /// string.
        /// </summary>
        Either<ErrorResponse, int> Create(ApiV1.Model.Passage.DoormanKey key);
        Either<ErrorResponse, int> Update(ApiV1.Model.Passage.DoormanKey key);
        Either<ErrorResponse, string> Delete(ApiV1.Model.Passage.DoormanKey key);
    }
}
