/*
 * Maps a lock object: its id and name plus required URLs for status, battery status, settings and
 * events, and optional URLs for locking and unlocking.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanLock {

        [JsonProperty("id", Required = Required.Always)]
        public int Id { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("statusUrl", Required = Required.Always)]
        public string StatusUrl { get; set; }

        [JsonProperty("batterystatusUrl", Required = Required.Always)]
        public string BatteryStatusUrl { get; set; }

        [JsonProperty("settingsUrl", Required = Required.Always)]
        public string SettingsUrl { get; set; }

        [JsonProperty("eventsUrl", Required = Required.Always)]
        public string EventsUrl { get; set; }

        /// <summary>
        /// lockUrl and unlockUrl use Required.Default, so they may be absent or null and then
        /// deserialize to null.
        /// </summary>
        [JsonProperty("lockUrl", Required = Required.Default)]
        public string LockUrl { get; set; }

        [JsonProperty("unlockUrl", Required = Required.Default)]
        public string UnlockUrl { get; set; }
    }
}
