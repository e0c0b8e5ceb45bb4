/*
 * Defines a protobuf-net request message with a payload-type tag and an optional strategy-type
 * filter. Each field is kept in a nullable backing field, so the class can tell a value that was
 * never set from one set to its default. The ShouldSerialize and Reset pairs let the serializer
 * see that state, and the getters fall back to defaults when a field is unset. The explicit
 * IHasPayloadType member exposes the tag as a uint, and Log writes only the strategy type.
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
        "};StrategyType:{" + nameof(StrategyType) + "}")]
    [ProtoContract]
    public class ProtoJMFavoriteStrategyProviderListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        /// <summary>
        /// Holds the unknown fields that protobuf-net keeps while reading; it stays null until
        /// GetExtensionObject is called with createIfMissing set to true.
        /// </summary>
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        private ProtoJMStrategyType? __pbn__StrategyType;

        [DefaultValue(ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_LIST_REQ)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        [DefaultValue(ProtoJMStrategyType.ONLY_STRATEGIES)]
        [ProtoMember(2, Name = "strategyType")]
        public ProtoJMStrategyType StrategyType
        {
            // When unset this returns the enum's zero value, and ShouldSerializeStrategyType stays
            // false, so field 2 is not written.
            get => __pbn__StrategyType ?? default;
            set => __pbn__StrategyType = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        public bool ShouldSerializeStrategyType() => __pbn__StrategyType != null;

        public void ResetStrategyType() => __pbn__StrategyType = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The second argument tells the builder whether the value was set explicitly or is
            // only the getter's fallback.
            builder.Property(StrategyType, ShouldSerializeStrategyType(), "StrategyType");
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
