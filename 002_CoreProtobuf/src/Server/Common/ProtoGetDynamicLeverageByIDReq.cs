/*
 * Defines the request for one dynamic leverage by its id, with a payload type that defaults to the
 * get dynamic leverage request. It also implements IRequestableById, so generic code can build the
 * request and fill in the id through SetId without knowing this type.
 * ProtoGetDynamicLeverageByIDRes is the matching reply.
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
    /// Request for one dynamic leverage (its tiers) by id.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("LeverageId:{LeverageId}")]
    public class ProtoGetDynamicLeverageByIDReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IRequestableById<ProtoGetDynamicLeverageByIDReq>
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_GET_DYNAMIC_LEVERAGE_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_DYNAMIC_LEVERAGE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required and always written, so an id of 0 is sent as 0 rather than left out.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"leverageId")]
        public long LeverageId { get; set; }

        /// <summary>
        /// Gives IRequestableById callers a way to set LeverageId without referring to it by name.
        /// </summary>
        public void SetId(long value) => LeverageId = value;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(LeverageId, nameof(LeverageId));
        }
    }
}
