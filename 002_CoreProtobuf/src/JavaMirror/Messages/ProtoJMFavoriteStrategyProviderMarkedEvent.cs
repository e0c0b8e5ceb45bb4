/*
 * Defines a protobuf-net event message that carries one strategy provider id beside the
 * payload-type tag. The tag lives in a nullable field and falls back to this event's constant. The
 * id is a plain required long. Log writes only the id, and the explicit IHasPayloadType member
 * returns the tag as a uint.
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
    public class ProtoJMFavoriteStrategyProviderMarkedEvent : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_MARKED_EVENT)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_MARKED_EVENT;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it is 0. By contrast,
        /// payloadType is written only after it has been set.
        /// </summary>
        [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Checks the nullable backing field, not the getter, because the getter never returns an
        /// "unset" value.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(StrategyProviderId, "StrategyProviderId");
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
