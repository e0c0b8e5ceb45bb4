/*
 * Paged request for message history. The two optional message-id bounds and an optional row cap
 * narrow the result, and the payload type defaults to CID_GET_MESSAGE_HISTORY_REQ.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCIDGetMessageHistoryReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_MESSAGE_HISTORY_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // If field 1 never arrived or was reset, the getter reports
            // CID_GET_MESSAGE_HISTORY_REQ.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_MESSAGE_HISTORY_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>When set, only messages older than this one (a page further back).</summary>
        [ProtoMember(2, Name = @"beforeMessageId")]
        public long? BeforeMessageId { get; set; }

        /// <summary>When set, only messages newer than this one.</summary>
        [ProtoMember(3, Name = @"afterMessageId")]
        public long? AfterMessageId { get; set; }

        /// <summary>
        /// Nullable, so leaving it null omits field 4 from the message entirely. This class places
        /// no bound on its value, and zero or negative numbers pass through unchanged.
        /// </summary>
        [ProtoMember(4, Name = @"maxRows")]
        public int? MaxRows { get; set; }

        /// <summary>
        /// Exposes the enum number as uint through the shared interface.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
