/*
 * Request body for registering a device, serialized with the lower-camel JSON keys set by its
 * JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace Core
{
    public class RegisterDeviceRequest
    {
        [JsonProperty("channel")]
        public string Channel { get; set; }

        /// <summary>
        /// The C# name and the JSON key differ here: DeviceId is written as machine, while
        /// DeviceId2 below is written as deviceId.
        /// </summary>
        [JsonProperty("machine")]
        public string DeviceId { get; set; }

        [JsonProperty("deviceId")]
        public string DeviceId2 { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("alias")]
        public string Alias { get; set; }

        [JsonProperty("osVersion")]
        public string OsVersion { get; set; }

        [JsonProperty("swVersion")]
        public string SwVersion { get; set; }

        [JsonProperty("whiteLabel")]
        public string WhiteLabel { get; set; }

        /// <summary>
        /// Both flags are false unless set.
        /// </summary>
        [JsonProperty("apnsSandbox")]
        public bool ApnsSandbox { get; set; }

        [JsonProperty("overrideRegister")]
        public bool OverrideRegister { get; set; }
    }
}
