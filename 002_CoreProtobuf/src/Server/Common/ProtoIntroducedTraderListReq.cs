/*
 * Builds a request for introduced traders over a time range, and protobuf-net carries it with both
 * bounds required. Callers can set the bounds as raw milliseconds, or pass DateTime values to
 * SetFrom and SetTo, which convert them through UnixTimeFormatHelper. Log writes both bounds as
 * timestamps.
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
    /// Request for the traders who registered through the partner between two times (Unix
    /// milliseconds).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FromTimestamp:{FromTimestamp};ToTimestamp:{ToTimestamp}")]
    public class ProtoIntroducedTraderListReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IRangeable
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_INTRODUCED_TRADER_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // A new object already reports the list request constant, but field 1 is written only
            // after the setter has run.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_INTRODUCED_TRADER_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so protobuf-net writes it even at 0, and the same holds for ToTimestamp.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"fromTimestamp")]
        public long FromTimestamp { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"toTimestamp")]
        public long ToTimestamp { get; set; }

        /// <summary>
        /// Converts the DateTime with UnixTimeFormatHelper and overwrites FromTimestamp. SetTo does
        /// the same for ToTimestamp, so either form of assignment ends in the same millisecond
        /// field.
        /// </summary>
        public void SetFrom(System.DateTime value) => FromTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);
        public void SetTo(System.DateTime value) => ToTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);

        /// <summary>
        /// Casts the enum to uint for code that sees only IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        }
    }
}
