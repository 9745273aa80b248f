/*
 * Maps a lock status object with two required flags: whether the lock is closed and whether it is
 * locked.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanLockStatus {

        [JsonProperty("isClosed", Required = Required.Always)]
        public bool IsClosed { get; set; }

        [JsonProperty("isLocked", Required = Required.Always)]
        public bool IsLocked { get; set; }
    }
}
