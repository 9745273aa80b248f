/*
 * Maps a named number entry, keeping the number as a string; both properties are required.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class JourNumber {

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("number", Required = Required.Always)]
        public string Number { get; set; }
    }
}
