using System;
using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// A structure that holds necessary information about a licence.
    /// </summary>
    public class LicenceWrapper
    {
        /// <summary>
        /// The name of the company.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// The name of the organization.
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        /// The date this licence was issued.
        /// </summary>
        public string CreatedOn { get; set; }

        /// <summary>
        /// The organization id.
        /// </summary>
        [JsonProperty("PartitionKey")]
        public string OrganizationId { get; set; }

        /// <summary>
        /// The licence id.
        /// </summary>
        [JsonProperty("RowKey")]
        public string LicenceId { get; set; }

        /// <summary>
        /// The date it was last changed.
        /// </summary>
        public DateTime Timestamp { get; set; }
    }
}
