/*
 * Request that sends a chat message to the broker, with optional text and an optional attachment
 * given as a name plus raw bytes. These three members are plain properties with no presence
 * tracking: null means absent, and protobuf-net skips null members when writing.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCIDSendMessageToBrokerReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_SEND_MESSAGE_TO_BROKER_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to CID_SEND_MESSAGE_TO_BROKER_REQ when unset.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_SEND_MESSAGE_TO_BROKER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"text")]
        public string Text { get; set; }

        [ProtoMember(3, Name = @"attachmentName")]
        public string AttachmentName { get; set; }

        /// <summary>
        /// The file content travels inline as a single byte field, separate from AttachmentName in
        /// field 3, so the whole attachment sits in one message.
        /// </summary>
        [ProtoMember(4, Name = @"attachmentData")]
        public byte[] AttachmentData { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
