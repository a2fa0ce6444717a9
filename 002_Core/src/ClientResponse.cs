/*
 * Holds a client account record that Newtonsoft.Json reads and writes, with each property bound by
 * its JsonProperty attribute to a JSON key of the same name.
 */
using Newtonsoft.Json;
using System;

namespace Core
{
    public class ClientResponse
    {
        /// <summary>
        /// The explicit names fix the JSON keys, so renaming a C# property does not change what is
        /// read or written.
        /// </summary>
        [JsonProperty("Company")]
        public string Company { get; set; }

        [JsonProperty("PartitionKey")]
        public string PartitionKey { get; set; }


        [JsonProperty("CertificateSerialNumber")]
        public string CertificateSerialNumber { get; set; }

        [JsonProperty("TokenSerialNumber")]
        public string TokenSerialNumber { get; set; }

        [JsonProperty("TokenBkpSerialNumber")]
        public string TokenBkpSerialNumber { get; set; }

        /// <summary>
        /// Json.NET represents a byte array as a base64 string, so the certificate appears in that
        /// form in the JSON.
        /// </summary>
        [JsonProperty("Certificate")]
        public byte[] Certificate { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("Active")]
        public bool Active { get; set; }

        [JsonProperty("Activated")]
        public bool Activated { get; set; }

        /// <summary>
        /// CreatedOn and LastStatusUpdate are non-nullable: a missing key leaves DateTime.MinValue,
        /// and a JSON null makes deserialization throw.
        /// </summary>
        [JsonProperty("CreatedOn")]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Permission, Product, LicenseType, ClientType and MaintenanceStatus are plain integers;
        /// this class defines no mapping to named values.
        /// </summary>
        [JsonProperty("Permission")]
        public int Permission { get; set; }

        [JsonProperty("Product")]
        public int Product { get; set; }

        /// <summary>
        /// The three usage quotas and Quota use long, so they hold 64-bit counts.
        /// </summary>
        [JsonProperty("UsageQuota")]
        public long UsageQuota { get; set; }

        [JsonProperty("MessageUsageQuota")]
        public long MessageUsageQuota { get; set; }

        [JsonProperty("DocumentUsageQuota")]
        public long DocumentUsageQuota { get; set; }

        [JsonProperty("Quota")]
        public long Quota { get; set; }

        /// <summary>
        /// ActivatedOn and ValidityDate are nullable and stay null when the JSON has null for them
        /// or omits them.
        /// </summary>
        [JsonProperty("ActivatedOn")]
        public DateTime? ActivatedOn { get; set; }

        [JsonProperty("LicenseType")]
        public int LicenseType { get; set; }

        [JsonProperty("ValidityDate")]
        public DateTime? ValidityDate { get; set; }

        [JsonProperty("ClientType")]
        public int ClientType { get; set; }

        /// <summary>
        /// This class gives the ten reserved fields no interpretation and carries them as plain
        /// strings.
        /// </summary>
        [JsonProperty("Reserved1")]
        public string Reserved1 { get; set; }

        [JsonProperty("Reserved2")]
        public string Reserved2 { get; set; }

        [JsonProperty("Reserved3")]
        public string Reserved3 { get; set; }

        [JsonProperty("Reserved4")]
        public string Reserved4 { get; set; }

        [JsonProperty("Reserved5")]
        public string Reserved5 { get; set; }

        [JsonProperty("Reserved6")]
        public string Reserved6 { get; set; }

        [JsonProperty("Reserved7")]
        public string Reserved7 { get; set; }

        [JsonProperty("Reserved8")]
        public string Reserved8 { get; set; }

        [JsonProperty("Reserved9")]
        public string Reserved9 { get; set; }

        [JsonProperty("Reserved10")]
        public string Reserved10 { get; set; }

        [JsonProperty("Region")]
        public string Region { get; set; }

        [JsonProperty("LastStatusUpdate")]
        public DateTime LastStatusUpdate { get; set; }

        [JsonProperty("OnlineStatus")]
        public string OnlineStatus { get; set; }

        [JsonProperty("MaintenanceStatus")]
        public int MaintenanceStatus { get; set; }
    }
}
