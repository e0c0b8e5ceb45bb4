/*
 * Event message that pushes one chat message. PayloadType defaults to CID_NEW_MESSAGE_EVENT, and
 * the ProtoCIDMessage travels as nested field 2.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCIDNewMessageEvent : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_NEW_MESSAGE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset type still reports CID_NEW_MESSAGE_EVENT.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_NEW_MESSAGE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Optional and without a fallback, so Message is null when field 2 was absent from the
        /// wire. protobuf-net writes nothing for it while it is null.
        /// </summary>
        [ProtoMember(2, Name = @"message")]
        public ProtoCIDMessage Message { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
