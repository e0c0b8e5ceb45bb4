/*
 * Defines the request for conversion symbols between two asset ids, tagged by a payload type that
 * defaults to the symbols for conversion request. Both asset ids are required and always written,
 * zero included, and Log writes them in field order.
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
    /// Request for the symbols whose prices convert FirstAssetId into LastAssetId.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FirstAssetId:{FirstAssetId};LastAssetId:{LastAssetId}")]
    public class ProtoGetSymbolsForConversionReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOLS_FOR_CONVERSION_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Falls back to the request's own type when unset, so field 1 can be left out without
            // changing what the receiver reads.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SYMBOLS_FOR_CONVERSION_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// FirstAssetId and LastAssetId are plain longs with no presence tracking, so a receiver
        /// cannot tell an unassigned id from an id of 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"firstAssetId")]
        public long FirstAssetId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"lastAssetId")]
        public long LastAssetId { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(FirstAssetId, nameof(FirstAssetId))
                .Property(LastAssetId, nameof(LastAssetId));
        }
    }
}
