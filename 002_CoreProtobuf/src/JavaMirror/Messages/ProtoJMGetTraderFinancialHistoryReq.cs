/*
 * A request keyed by a trader login and a plant id, with a start timestamp. All three are required
 * fields after the payload tag.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Request for the equity of a trader account (a follower's) since FromTimestamp (Unix milliseconds).
    /// </summary>
    [ProtoContract()]
    public class ProtoJMGetTraderFinancialHistoryReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_TRADER_FINANCIAL_HISTORY_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_TRADER_FINANCIAL_HISTORY_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so a login of 0 is still written rather than skipped.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Null unless assigned; unlike the tag, it has no fallback value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        /// <summary>
        /// A required long; leaving it at 0 sends 0 rather than leaving the field out.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"fromTimestamp")]
        public long FromTimestamp { get; set; }

        /// <summary>
        /// Exposes the tag's number for payload dispatch.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
