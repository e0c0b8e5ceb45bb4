/*
 * Defines the request that names one account by PlantId and TraderLogin, with a payload type that
 * reads as the fixed request value when unset. The payload type is serialized only when explicitly
 * set and is exposed as a uint through IHasPayloadType.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public class ProtoJMTraderAccountDealListReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 stays optional on the wire, unlike fields 2 and 3, which are required.
        /// </summary>
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_TRADER_ACCOUNT_DEAL_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_TRADER_ACCOUNT_DEAL_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        // The follower account whose deals are asked for (fields added here; the request needs them).
        [ProtoMember(2, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        /// <summary>
        /// Required, so a login of 0 is still written.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
