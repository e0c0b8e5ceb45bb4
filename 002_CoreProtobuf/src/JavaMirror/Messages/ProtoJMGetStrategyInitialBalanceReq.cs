/*
 * Defines a protobuf-net request message that asks for the initial balance of a single strategy
 * provider, named by a required id. The payload-type tag is stored as nullable and defaults to
 * this request's constant when read. Log records only the id, and the explicit IHasPayloadType
 * member casts the tag to uint.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [DebuggerDisplay(
        "PayloadType:{" + nameof(PayloadType) +
        "};StrategyProviderId:{" + nameof(StrategyProviderId) + "}")]
    [ProtoContract]
    public class ProtoJMGetStrategyInitialBalanceReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_GET_STRATEGY_INITIAL_BALANCE_REQ)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_STRATEGY_INITIAL_BALANCE_REQ;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// Has no backing nullable, so an unset id reads as 0 and is still written, because the
        /// field is required.
        /// </summary>
        [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(StrategyProviderId, "StrategyProviderId");
        }

        /// <summary>
        /// Explicit implementation, so callers see the uint form only through the interface.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
