/*
 * Answers a position details request with the required position and any number of deals. The
 * payload type falls back to PROTO_POSITION_DETAILS_RES when it is unset, and Log writes the
 * position and then the deal list.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A position with the deals that opened and closed it.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Position:{Position}")]
    public class ProtoPositionDetailsRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_POSITION_DETAILS_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_POSITION_DETAILS_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written on every serialize.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"position")]
        public ProtoPosition Position { get; set; }

        /// <summary>
        /// The list is created with the object and has no setter, so it is never null. protobuf-net
        /// appends each incoming deal to this list, and an empty list writes no tag 3.
        /// </summary>
        [ProtoMember(3, Name = @"deal")]
        public List<ProtoDeal> Deal { get; } = new List<ProtoDeal>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Position, nameof(Position))
                .ListProperty(Deal, nameof(Deal));
        }
    }
}
