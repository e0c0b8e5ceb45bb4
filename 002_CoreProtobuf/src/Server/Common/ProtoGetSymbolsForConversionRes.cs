/*
 * Holds the reply that lists the symbols for a conversion, and protobuf-net reads and writes it by
 * field number. The payload type reads as the response constant even when it was never set. The
 * explicit IHasPayloadType member exposes that type as a uint. Log passes only the symbol list to
 * the log builder.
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
    /// Response to ProtoGetSymbolsForConversionReq: the chain of symbols in conversion order (empty
    /// when the assets are the same).
    /// </summary>
    [ProtoContract()]
    public class ProtoGetSymbolsForConversionRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Holds wire fields that this contract does not declare. Extensible creates it only on
        /// first need, so those fields are kept when the message is written again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOLS_FOR_CONVERSION_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SYMBOLS_FOR_CONVERSION_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created with the object, so it is never null. Deserialization appends to
        /// it, and an empty list puts no field 2 on the wire.
        /// </summary>
        [ProtoMember(2, Name = @"symbol")]
        public List<ProtoConversionSymbol> Symbol { get; } = new List<ProtoConversionSymbol>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(Symbol, nameof(Symbol));
        }
    }
}
