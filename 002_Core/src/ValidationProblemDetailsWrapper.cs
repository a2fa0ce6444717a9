/*
 * Target type for the JSON that ApiResult parses from a BadRequest message: problem-details fields
 * plus a map from error keys to their messages.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core
{
    public class ValidationProblemDetailsWrapper
    {
        /// <summary>
        /// Null members marked Ignore are left out when serializing, and JSON nulls for them are
        /// skipped when reading.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "status")]
        public int? Status { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "detail")]
        public string Detail { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "instance")]
        public string Instance { get; set; }

        /// <summary>
        /// ApiResult checks these keys in ContainsError and reads the first message in FirstError.
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public Dictionary<string, string[]> Errors { get; set; }
    }
}
