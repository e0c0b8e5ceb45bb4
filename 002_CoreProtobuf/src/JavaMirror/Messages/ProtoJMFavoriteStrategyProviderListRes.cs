/*
 * Defines a protobuf-net response message that carries two repeated fields of provider records
 * beside the payload-type tag. The lists are get-only and created with the object, so neither is
 * ever null; an empty list writes no entries. The payload type uses a nullable backing field, so
 * it is written only after an explicit set. Log writes both lists and leaves out the tag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [DebuggerDisplay(
        "PayloadType:{" + nameof(PayloadType) +
        "};Provider:{" + nameof(Provider) +
        "};StrategyProvider:{" + nameof(StrategyProvider) + "}")]
    [ProtoContract]
    public class ProtoJMFavoriteStrategyProviderListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_LIST_RES)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// The field is marked obsolete but is still mapped to tag 2, so incoming data still fills
        /// it and Log still writes it.
        /// </summary>
        [ProtoMember(2, Name = "provider")]
        [System.Obsolete]
        public List<ProtoJMFavoriteStrategyProvider> Provider { get; } = new List<ProtoJMFavoriteStrategyProvider>();

        /// <summary>
        /// protobuf-net adds decoded items to this existing instance, because the property has no
        /// setter to replace it.
        /// </summary>
        [ProtoMember(3, Name = "strategyProvider")]
        public List<ProtoJMStrategyProvider> StrategyProvider { get; } = new List<ProtoJMStrategyProvider>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Returns false until PayloadType is set, so a fresh instance leaves field 1 out of the
        /// output.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .ListProperty(Provider, "Provider", ListPropertyOptions.None)
                .ListProperty(StrategyProvider, "StrategyProvider", ListPropertyOptions.None);
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
