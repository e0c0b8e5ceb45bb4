/*
 * Defines the response to ProtoJMTraderAccountDealListReq. It returns a repeated list of
 * ProtoJMDeal items in field 2, marked by a payload type that falls back to the fixed response
 * value and is written only when set.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public class ProtoJMTraderAccountDealListRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_TRADER_ACCOUNT_DEAL_LIST_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_TRADER_ACCOUNT_DEAL_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// Returns false until PayloadType is assigned, so a fresh response omits field 1.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        // The account's deals (a field added here; the response needs it).
        [ProtoMember(2, Name = @"deal")]
        public List<ProtoJMDeal> Deal { get; } = new List<ProtoJMDeal>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
