/*
 * Data-contract record for one client account. It adds to BaseModel the serialized certificate,
 * token, license, quota and presence fields. It also offers computed views that are not
 * serialized: the quota ratio, the formatted quota, the parsed online status and the product
 * features. The two-argument constructor also copies the row key into CertificateSerialNumber.
 */
using System;
using System.Runtime.Serialization;

namespace Security.Library
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.securechat.example/communication")]
    public class ClientModel : BaseModel
    {
        /// <summary>
        /// The certificate serial number is set to the row key.
        /// </summary>
        public ClientModel(string partitionKey, string rowKey)
            : base(partitionKey, rowKey)
        {
            CertificateSerialNumber = rowKey;
        }

        public ClientModel()
        {
        }

        /// <summary>
        /// Fraction of Quota taken by UsageQuota alone: 512 used of 2048 gives 0.25. A zero or
        /// negative Quota returns 0 rather than dividing, and message and document usage are not
        /// counted.
        /// </summary>
        public float FormatedQuotaUsage
        {
            get
            {
                if (Quota <= 0)
                    return 0f;

                return (float)UsageQuota / Quota;
            }
        }


        /// <summary>
        /// Blank or whitespace OnlineStatus means Offline. Otherwise the text is matched
        /// case-insensitively against a ContactStatusEnum name or number; if that fails, TryParse
        /// leaves the enum's zero value, which is returned.
        /// </summary>
        public ContactStatusEnum Status
        {
            get
            {
                if (string.IsNullOrWhiteSpace(OnlineStatus))
                    return ContactStatusEnum.Offline;
                else
                {
                    ContactStatusEnum statusResult;
                    Enum.TryParse<ContactStatusEnum>(OnlineStatus, true, out statusResult);
                    return statusResult;
                }
            }
        }
        /// <summary>
        /// Built from Product on each access, so a Product set after construction is reflected.
        /// </summary>
        public Features Features => new Features(Product);

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string CertificateSerialNumber { get; set; }

        [DataMember]
        public string TokenSerialNumber { get; set; }

        [DataMember]
        public string TokenBkpSerialNumber { get; set; }

        [DataMember]
        public byte[] Certificate { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public bool Activated { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public int Permission { get; set; }

        [DataMember]
        public int Product { get; set; }

        [DataMember]
        public long UsageQuota { get; set; }

        [DataMember]
        public long MessageUsageQuota { get; set; }

        [DataMember]
        public long DocumentUsageQuota { get; set; }

        [DataMember]
        public long Quota { get; set; }

        /// <summary>
        /// Computed on each access from Quota; like the other computed members it has no
        /// DataMember, so data-contract serialization leaves it out.
        /// </summary>
        public string FormatedQuota => Util.FormatBytes(Quota);

        [DataMember]
        public DateTime? ActivatedOn { get; set; }

        [DataMember]
        public int LicenseType { get; set; }

        [DataMember]
        public DateTime? ValidityDate { get; set; }

        [DataMember]
        public int ClientType { get; set; }

        [DataMember]
        public string Reserved1 { get; set; }

        [DataMember]
        public string Reserved2 { get; set; }

        [DataMember]
        public string Reserved3 { get; set; }

        [DataMember]
        public string Reserved4 { get; set; }

        [DataMember]
        public string Reserved5 { get; set; }

        [DataMember]
        public string Reserved6 { get; set; }

        [DataMember]
        public string Reserved7 { get; set; }

        [DataMember]
        public string Reserved8 { get; set; }

        [DataMember]
        public string Reserved9 { get; set; }

        [DataMember]
        public string Reserved10 { get; set; }

        [DataMember]
        public string Region { get; set; }

        [DataMember]
        public DateTime LastStatusUpdate { get; set; }

        [DataMember]
        public string OnlineStatus { get; set; }

        [DataMember]
        public int MaintenanceStatus { get; set; }

        /// <summary>
        /// Returns Name, which is null when unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
