/*
 * Protobuf-net request with its payload type, two required long timestamps and a repeated list of
 * currency codes. Log formats both timestamps as times and then writes the currency list.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Request for the economic calendar events of some currencies between two times (Unix
    /// milliseconds).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FromTimestamp:{FromTimestamp};ToTimestamp:{ToTimestamp}")]
    public class ProtoCIDGetCalendarReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_CALENDAR_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_CALENDAR_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"fromTimestamp")]
        public long FromTimestamp { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"toTimestamp")]
        public long ToTimestamp { get; set; }

        [ProtoMember(4, Name = @"currency")]
        public List<string> Currency { get; } = new List<string>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp))
                .ListProperty(Currency, nameof(Currency));
        }
    }
}
