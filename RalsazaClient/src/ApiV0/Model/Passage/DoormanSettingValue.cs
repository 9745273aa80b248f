/*
 * Maps one option of a setting: its name, the URL used to update it and whether it is currently
 * selected. All three are required.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanSettingValue {

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("updateUrl", Required = Required.Always)]
        public string UpdateUrl { get; set; }

        [JsonProperty("isSelected", Required = Required.Always)]
        public bool IsSelected { get; set; }
    }
}
