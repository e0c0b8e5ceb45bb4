using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// The envelope of every message on the wire: the payload type number of the inner message,
    /// its serialized bytes and the client message id that pairs a response with its request.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClientMsgId:{ClientMsgId};PayloadType:{PayloadType}")]
    public class ProtoMessage : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required: the payload type of the inner message, not of the envelope.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"payloadType")]
        public uint PayloadType { get; set; }

        /// <summary>
        /// Null keeps field 2 off the wire; a message without fields travels without payload.
        /// </summary>
        [ProtoMember(2, Name = @"payload")]
        public byte[] Payload
        {
            get => __pbn__Payload;
            set => __pbn__Payload = value;
        }
        public bool ShouldSerializePayload() => __pbn__Payload != null;
        public void ResetPayload() => __pbn__Payload = null;
        private byte[] __pbn__Payload;

        [ProtoMember(3, Name = @"clientMsgId")]
        [DefaultValue("")]
        public string ClientMsgId
        {
            get => __pbn__ClientMsgId ?? "";
            set => __pbn__ClientMsgId = value;
        }
        public bool ShouldSerializeClientMsgId() => __pbn__ClientMsgId != null;
        public void ResetClientMsgId() => __pbn__ClientMsgId = null;
        private string __pbn__ClientMsgId;

        /// <summary>
        /// The envelope's own type, which differs from the PayloadType field it carries.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)ProtoPayloadType.ProtoMessage;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(PayloadType, nameof(PayloadType))
                .Property(Payload?.Length ?? 0, ShouldSerializePayload(), "PayloadLength")
                .Property(ClientMsgId, ShouldSerializeClientMsgId(), nameof(ClientMsgId));
        }
    }
}
