/*
 * Response listing history entries as repeated ProtoCIDMessage items under field 2. The payload
 * type defaults to CID_GET_MESSAGE_HISTORY_RES.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCIDGetMessageHistoryRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_MESSAGE_HISTORY_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_MESSAGE_HISTORY_RES;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// Serializes field 1 only when it was set explicitly.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and initialised, so the list is never null. Deserialization appends each
        /// repeated entry, and an empty list writes nothing for field 2.
        /// </summary>
        [ProtoMember(2, Name = @"message")]
        public List<ProtoCIDMessage> Message { get; } = new List<ProtoCIDMessage>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
