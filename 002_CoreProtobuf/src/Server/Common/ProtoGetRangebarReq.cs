/*
 * Defines the range bar history request, in which a symbol, a bar height and an end time are
 * required, and the start is given either by FromTimestamp or by Count. Both optional fields keep
 * nullable backing fields, so the receiver can tell which bound was supplied through the
 * ShouldSerialize checks rather than by testing for zero. Log writes the required fields as they
 * are and passes presence flags for the optional ones.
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
    /// Request for range bars of a symbol up to ToTimestamp: either from FromTimestamp or the last
    /// Count bars (Unix milliseconds).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Count:{Count};FromTimestamp:{FromTimestamp};Height:{Height};SymbolId:{SymbolId};ToTimestamp:{ToTimestamp}")]
    public class ProtoGetRangebarReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_GET_RANGE_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_RANGE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// SymbolId is a uint here, where other messages in these files use long, so values must
        /// fit in 32 unsigned bits.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"symbolId")]
        public uint SymbolId { get; set; }

        /// <summary>
        /// Bar height in points.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"height")]
        public uint Height { get; set; }

        /// <summary>
        /// Required and always written. ToTimestamp and FromTimestamp are ulong, so a negative time
        /// cannot be expressed.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"toTimestamp")]
        public ulong ToTimestamp { get; set; }

        [ProtoMember(5, Name = @"fromTimestamp")]
        public ulong FromTimestamp
        {
            get => __pbn__FromTimestamp.GetValueOrDefault();
            set => __pbn__FromTimestamp = value;
        }
        public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;
        public void ResetFromTimestamp() => __pbn__FromTimestamp = null;
        private ulong? __pbn__FromTimestamp;

        /// <summary>
        /// Example: with FromTimestamp set to 0 and Count left unset, field 5 is written and field
        /// 6 is not, so the request carries a start bound of 0 and no count.
        /// </summary>
        [ProtoMember(6, Name = @"count")]
        public uint Count
        {
            get => __pbn__Count.GetValueOrDefault();
            set => __pbn__Count = value;
        }
        public bool ShouldSerializeCount() => __pbn__Count != null;
        public void ResetCount() => __pbn__Count = null;
        private uint? __pbn__Count;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Height, nameof(Height))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp))
                .TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp))
                .Property(Count, ShouldSerializeCount(), nameof(Count));
        }
    }
}
