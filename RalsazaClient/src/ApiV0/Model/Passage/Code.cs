/*
 * Holds a single JSON "value" string; Json.NET deserialization throws if it is absent or null.
 */
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class Code {

        [JsonProperty("value", Required = Required.Always)]
        public string Value { get; set; }
    }
}
