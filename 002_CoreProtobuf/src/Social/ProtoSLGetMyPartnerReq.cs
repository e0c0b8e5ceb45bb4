/*
 * Request message for partner information scoped to one plant; the plant id is its only optional
 * field besides the payload type.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// Request for the partner (sponsor) who invited the signed-in cTID, within one plant.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("PlantId:{PlantId}")]
    public class ProtoSLGetMyPartnerReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unrecognized fields from the wire, so a decoded and re-encoded request carries
        /// them through.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_REQ)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"plantId")]
        [DefaultValue("")]
        public string PlantId
        {
            // An absent plant id reads as "". The setter accepts null, which clears presence just
            // as ResetPlantId does.
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;
        private string __pbn__PlantId;

        /// <summary>
        /// The explicit interface property exposes the payload enum as its numeric uint value,
        /// which is PROTO_SL_GET_MY_PARTNER_REQ when unset.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs the plant id together with whether it was set.
            builder.Property(PlantId, ShouldSerializePlantId(), nameof(PlantId));
        }
    }
}
