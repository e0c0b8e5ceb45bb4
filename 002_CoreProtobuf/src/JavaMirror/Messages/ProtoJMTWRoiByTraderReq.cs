/*
 * Defines the request that names traders as ProtoJMTrader entries and a time window bounded by
 * FromTimestamp and ToTimestamp. The payload type reads as the fixed request value unless set and
 * is written only when set. IHasPayloadType passes it on as a uint.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public class ProtoJMTWRoiByTraderReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_TW_ROI_BY_TRADER_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_TW_ROI_BY_TRADER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Each entry carries login, plant and environment, because a login alone is not enough to
        /// pick an account.
        /// </summary>
        [ProtoMember(2, Name = @"trader")]
        public List<ProtoJMTrader> Trader { get; } = new List<ProtoJMTrader>();

        /// <summary>
        /// Both bounds are required, so a zero value is still sent rather than left out.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"fromTimestamp")]
        public long FromTimestamp { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"toTimestamp")]
        public long ToTimestamp { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
