/*
 * Maps a battery status object, keeping the level as a string; both properties are required, so
 * deserialization throws if either is missing.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanBatteryStatus {

        [JsonProperty("batteryLevel", Required = Required.Always)]
        public string BatteryLevel { get; set; }

        [JsonProperty("isCritical", Required = Required.Always)]
        public bool IsCritical { get; set; }
    }
}
