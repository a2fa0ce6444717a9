/*
 * Value type holding one chat message's queue identifiers, sender and receiver, text and encrypted
 * form, group, media, reply and timing details.
 */
using System;

namespace Security
{
    public struct ChatMessageMetadata : ICloneable
    {
        public string MessageID { get; set; }
        public string PopReceipt { get; set; }
        public string Sender { get; set; }
        public string Receiver { get; set; }
        public DateTime MessageTimestamp { get; set; }
        public string Message { get; set; }
        public string MessageEncripted { get; set; }
        public string GroupID { get; set; }
        public string GroupName { get; set; }
        public string ContentType { get; set; }
        public string NewUsers { get; set; }
        public string MediaId { get; set; }
        public string Media { get; set; }
        public string HardwareId { get; set; }
        public string ResponseTo { get; set; }
        public string ForwardFrom { get; set; }
        public int? MediaSize { get; set; }
        public DateTime? InsertionTime { get; set; }

        /// <summary>
        /// MemberwiseClone boxes a field-by-field copy; every member is a string, value type or
        /// nullable, so the clone shares no mutable state.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
