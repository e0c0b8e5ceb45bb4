/*
 * Defines the favorite light symbol list request, a message that carries nothing but its payload
 * type. Its encoded form is empty unless PayloadType was set explicitly, and IHasPayloadType
 * exposes that type as a uint for code that routes by number.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Asks for the symbols of the popular markets.
    /// </summary>
    [ProtoContract()]
    public class ProtoFavoriteLightSymbolsReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_FAVORITE_LIGHT_SYMBOL_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset value reads back as the request's own type, so a receiver gets the right
            // value even when field 1 was left out.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_FAVORITE_LIGHT_SYMBOL_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
