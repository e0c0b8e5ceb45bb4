/*
 * Defines a protobuf-net request message that names one strategy provider by a required id to be
 * marked. The payload-type tag is nullable underneath and reads as this request's constant when
 * unset. Log writes only the id, and the explicit IHasPayloadType member returns the tag as a
 * uint.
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
    public class ProtoJMMarkFavoriteStrategyProviderReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_MARK_FAVORITE_STRATEGY_PROVIDER_REQ)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MARK_FAVORITE_STRATEGY_PROVIDER_REQ;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// Required, so it is serialized even when 0; a reader has no way to tell "not given" from
        /// id 0.
        /// </summary>
        [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// True only after PayloadType is assigned or read from input; then field 1 is written.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(StrategyProviderId, "StrategyProviderId");
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
