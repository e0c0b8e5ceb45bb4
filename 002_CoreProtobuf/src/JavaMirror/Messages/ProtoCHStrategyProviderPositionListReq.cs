/*
 * A request message with its payload type tag and a StrategyProviderId. Because the id is
 * IsRequired, protobuf-net writes it on every serialization, even when it is 0. The tag is
 * optional and written only when set, and IHasPayloadType exposes it as a uint for dispatch.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public class ProtoCHStrategyProviderPositionListReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_STRATEGY_PROVIDER_POSITION_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_STRATEGY_PROVIDER_POSITION_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// This returns true only after a setter call. An untouched request therefore goes out with
        /// just the id, and a reader gets CH_STRATEGY_PROVIDER_POSITION_LIST_REQ from the getter
        /// fallback.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        // The strategy whose open positions are asked for (a field added here; the request needs it).
        [ProtoMember(2, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
