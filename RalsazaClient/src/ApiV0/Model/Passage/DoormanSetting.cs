/*
 * Maps a named setting with its required list of selectable values, each carrying its own update
 * URL and selection flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanSetting {

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("values", Required = Required.Always)]
        public IEnumerable<DoormanSettingValue> Values { get; set; }
    }
}
