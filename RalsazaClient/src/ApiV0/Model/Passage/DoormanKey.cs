/*
 * Maps a key object: its id, type and name, an optional validity window, a logging flag, a removal
 * URL and the locks it belongs to. Only properties marked with JsonProperty are bound, and every
 * one except the two dates is required.
 */
using System;
using System.Collections.Generic;
using Ralsaza.Client.Model;
using Newtonsoft.Json;

namespace Ralsaza.Client.ApiV0.Model.Passage {

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class DoormanKey {

        [JsonProperty("id", Required = Required.Always)]
        public int Id { get; set; }

        [JsonProperty("type", Required = Required.Always)]
        public KeyType Type { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        /// <summary>
        /// Required.Default lets dateFrom and dateTo be missing or null, which leaves Start and
        /// Stop null.
        /// </summary>
        [JsonProperty("dateFrom", Required = Required.Default)]
        public DateTime? Start { get; set; }

        [JsonProperty("dateTo", Required = Required.Default)]
        public DateTime? Stop { get; set; }

        [JsonProperty("allowLogging", Required = Required.Always)]
        public bool AllowLogging { get; set; }

        [JsonProperty("removeUrl", Required = Required.Always)]
        public string RemoveUrl { get; set; }

        [JsonProperty("locks", Required = Required.Always)]
        public IEnumerable<DoormanKeyInDoormanLock> Locks { get; set; }
    }
}
