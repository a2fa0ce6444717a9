/*
 * Abstract base for stored records: a PartitionKey and RowKey pair plus a Timestamp, each marked
 * DataMember so data-contract serialization carries them; the parameterless constructor leaves
 * both keys null.
 */
using System;
using System.Runtime.Serialization;

namespace Security.Library
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.securechat.example/communication")]
    public abstract class BaseModel
    {
        protected BaseModel(string partitionKey, string rowKey)
        {
            PartitionKey = partitionKey;
            RowKey = rowKey;
        }

        protected BaseModel()
        {
        }

        [DataMember]
        public string PartitionKey { get; set; }

        [DataMember]
        public string RowKey { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }
    }
}
