/*
 * Carries the reply for the light symbol list. Field 1 tags the message type, falls back to this
 * reply's type when unset, and is exposed as a uint through IHasPayloadType. Field 2 repeats
 * ProtoLightSymbol entries, and Log writes only the list.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    public class ProtoLightSymbolListRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_LIGHT_SYMBOL_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LIGHT_SYMBOL_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created empty, so it is never null; deserialisation appends to this list,
        /// and an empty list writes no field 2.
        /// </summary>
        [ProtoMember(2, Name = @"symbol")]
        public List<ProtoLightSymbol> Symbol { get; } = new List<ProtoLightSymbol>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(Symbol, nameof(Symbol));
        }
    }
}
