/*
 * Maps one log entry whose JSON names differ from its properties: "datetime" binds to Time and
 * "operator" binds to PerformedBy. All four are required.
 */
using System;
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanLog {

        [JsonProperty("datetime", Required = Required.Always)]
        public DateTime Time { get; set; }

        [JsonProperty("event_type", Required = Required.Always)]
        public string EventType { get; set; }

        [JsonProperty("event_type_description", Required = Required.Always)]
        public string EventTypeDescription { get; set; }

        [JsonProperty("operator", Required = Required.Always)]
        public string PerformedBy { get; set; }
    }
}
