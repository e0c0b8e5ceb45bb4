/*
 * Holds one blotter record: an optional id, a required type and UTC timestamp, and an optional
 * opaque byte payload. ItemType tells a reader which message the payload bytes hold; this class
 * never decodes them. ItemId follows the presence pattern and reads 0 when unset.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// One activity feed (blotter) record: its id, type and time, and the payload bytes that the item type's own message decodes.
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterItem : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private long? __pbn__ItemId;
        [ProtoMember(1, Name = @"itemId")]
        public long ItemId
        {
            get => __pbn__ItemId.GetValueOrDefault();
            set => __pbn__ItemId = value;
        }
        public bool ShouldSerializeItemId() => __pbn__ItemId != null;
        public void ResetItemId() => __pbn__ItemId = null;

        /// <summary>
        /// Required fields are always written, so a 0 timestamp or a default type is still sent.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"itemType")]
        public ProtoBlotterItemType ItemType { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"utcItemTimestamp")]
        public long UtcItemTimestamp { get; set; }

        private byte[] __pbn__ItemPayload;
        [ProtoMember(4, Name = @"itemPayload")]
        public byte[] ItemPayload
        {
            // Unlike the string fields in these messages, there is no fallback: an unset payload
            // reads as null, not as an empty array, so callers must check for null.
            get => __pbn__ItemPayload;
            set => __pbn__ItemPayload = value;
        }
        public bool ShouldSerializeItemPayload() => __pbn__ItemPayload != null;
        public void ResetItemPayload() => __pbn__ItemPayload = null;

        public void Log(IProtoLogBuilder builder)
        {
            // The raw payload array goes to the builder undecoded.
            builder.Property(ItemId, ShouldSerializeItemId(), nameof(ItemId))
                .Property(ItemType, nameof(ItemType))
                .Property(UtcItemTimestamp, nameof(UtcItemTimestamp))
                .Property(ItemPayload, nameof(ItemPayload));
        }
    }
}
