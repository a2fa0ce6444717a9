/*
 * Data contract carrying one contact's status, identified by a partition and a key, usable by both
 * data-contract and binary serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Security.Library
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.garritec.com.br/communication")]
    public class ContactStatusModel
    {
        [DataMember]
        public string ContactPartition { get; set; }

        [DataMember]
        public string ContactKey { get; set; }

        [DataMember]
        public ContactStatusEnum Status { get; set; }
    }

}
