/*
 * Carries one scanned code, serialized to JSON under the "code" key.
 */
using Newtonsoft.Json;

namespace Core
{
    public class ScanRequest
    {
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }
}
