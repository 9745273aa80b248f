/*
 * Maps one key's state within one lock, and KeyInLock copies it. Either URL may be missing or
 * null, and KeyInLock then treats that action as unavailable.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanKeyInDoormanLock {

        [JsonProperty("isActive", Required = Required.Always)]
        public bool IsActive { get; set; }

        [JsonProperty("activateUrl", Required = Required.Default)]
        public string ActivateUrl { get; set; }

        [JsonProperty("deactivateUrl", Required = Required.Default)]
        public string DeactivateUrl { get; set; }
    }
}
