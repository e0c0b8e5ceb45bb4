/*
 * Defines a protobuf-net response message whose only field is the payload-type tag. It falls back
 * to this response's constant when unset and is written only after an explicit set. It has no Log
 * method, unlike the matching request.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    public class ProtoJMMarkFavoriteStrategyProviderRes : IExtensible, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_MARK_FAVORITE_STRATEGY_PROVIDER_RES)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MARK_FAVORITE_STRATEGY_PROVIDER_RES;
            set => __pbn__PayloadType = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Casts the enum tag to uint for callers that handle messages through IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
