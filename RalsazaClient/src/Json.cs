/*
 * Thin wrappers over Newtonsoft.Json that turn objects into JSON text and back.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralsaza.Client
{
    public static class Json
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// An empty text gives null (default of T).
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Empty text gives null rather than an empty sequence, because it goes through
        /// Deserialize.
        /// </summary>
        public static IEnumerable<T> DeserializeMany<T>(string json)
        {
            return Deserialize<List<T>>(json);
        }
    }
}
